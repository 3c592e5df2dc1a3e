/*
 * Turns the shoot slider into an aim position. onShowEvent caches the shoot origin from
 * BallFindWayModule, and SliderMove converts shootSlider.value into a point around that origin and
 * broadcasts it as GAME_SHOOT_MOVE.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;
public class SliderBox : gdk_base_UI
{
	public Slider shootSlider;

	private Vector2 muzpos;

	private bool bMoveEnd;

	public void onShowEvent()
	{
		base.gameObject.SetActive(true);
		this.bMoveEnd = false;
		this.muzpos = ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
	}

	public void onHideEvent()
	{
		base.gameObject.SetActive(false);
	}

	public void OnBackClick()
	{
		gdk_game_manager.PlaySound(AudioID.click);
		gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_MENU);
	}

	public void SliderMove(float value)
	{
		// x is the origin minus 250 plus the value in hundredths times 5, so 0, 0.5 and 1 give
		// offsets of -250, 0 and +250. y sits 30 above the origin.
		Vector2 vec = new Vector2(-250f + this.muzpos.x + System.Convert.ToInt32(this.shootSlider.value * 100f) * 5f, this.muzpos.y + 30f);
		ModuleManger.Module<MuzzuleBoxModule>().isEndMove = false;
		gdk_game_manager.DispachEvent<Vector2>(EventID.GAME_SHOOT_MOVE, vec);
	}
}
