/*
 * Runs a tutorial step: it attaches guide alert 3 to box, hides view for one second, then shows it
 * and animates both arrows. The guide destroys itself when the alert's callback fires or the tip
 * button is clicked. The change button dispatches RANDOM_HIDE_SELECT_LIST without closing the
 * guide.
 */
using Assets.Scripts.GDK;
using UnityEngine;
public class ShuffleGuide : BaseGuideLayer
{
	public RectTransform arrow1;

	public RectTransform arrow2;

	public override void OnStart()
	{
		this.bindItemTouch();
		this.view.gameObject.SetActive(false);
		gdk_runTime.setTimeOut(delegate
		{
			this.view.gameObject.SetActive(true);
			this.showBtns();
		}, 1f, null, null);
	}

	private void showBtns()
	{
		Vector3 arrow1Pos = this.arrow1.localPosition;
		Vector3 arrow2Pos = this.arrow2.localPosition;
		// arrow1 starts 50 units left of its resting spot and arrow2 starts 50 units right of its
		// own, and each moves back to where it was placed.
		this.arrowMove(this.arrow1, arrow1Pos - new Vector3(50f, 0f, 0f), arrow1Pos);
		this.arrowMove(this.arrow2, arrow2Pos - new Vector3(-50f, 0f, 0f), arrow2Pos);
	}

	private void bindItemTouch()
	{
		GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
		guideAlert.GetComponent<GuideAlert>().OnData(3, delegate
		{
			Object.Destroy(base.gameObject, 0.1f);
		});
		guideAlert.transform.SetParent(this.box);
	}

	public void OnChangeBtnClick()
	{
		gdk_game_manager.DispachEvent(EventID.RANDOM_HIDE_SELECT_LIST);
		gdk_game_manager.PlaySound(AudioID.skill_0);
	}

	public void OnTipOneBtnClick()
	{
		Object.Destroy(base.gameObject, 0.1f);
		gdk_game_manager.PlaySound(AudioID.click);
	}
}
