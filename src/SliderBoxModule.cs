/*
 * Tracks whether the slider is held, and fires GAME_SHOOT_OUT when a touch ends through
 * touchCancel.
 */
using Assets.Scripts.GDK;
using UnityEngine;
public class SliderBoxModule : gdk_base_Imodule
{
	private bool isTouch;

	public void touchStart(GameObject gameObject)
	{
		this.isTouch = true;
	}

	public void touchCancel(GameObject gameObject)
	{
		this.isTouch = false;
		this.shootingOut();
	}

	private void shootingOut()
	{
		gdk_game_manager.DispachEvent(EventID.GAME_SHOOT_OUT);
	}
}
