/*
 * Runs a two-stage skill tutorial: alert 6 sits in box while the view and arrow appear after one
 * second. Clicking the tip button clears box and view and adds alert 7, placed 300 units below the
 * origin of box.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
public class SkillTwoGuide : BaseGuideLayer
{
	public RectTransform arrow;

	public RectTransform ListBox;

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
		Vector3 editPos = this.arrow.localPosition;
		// The arrow starts 50 units left of its resting spot and moves back to it.
		this.arrowMove(this.arrow, editPos - new Vector3(50f, 0f, 0f), editPos);
	}

	private void bindItemTouch()
	{
		GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
		RectTransform alertRect = guideAlert.GetComponent<RectTransform>();
		guideAlert.GetComponent<GuideAlert>().OnData(6);
		alertRect.SetParent(this.box);
	}

	private void bindItemTouch2()
	{
		GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
		RectTransform alertRect = guideAlert.GetComponent<RectTransform>();
		guideAlert.GetComponent<GuideAlert>().OnData(7);
		alertRect.SetParent(this.box);
		// This is set after SetParent, so the offset is relative to box.
		alertRect.localPosition = new Vector2(0f, -300f);
	}

	public void OnTipTwoBtnClick()
	{
		gdk_game_manager.PlaySound(AudioID.click);
		this.OnTipTwoBtnAction();
	}

	private void OnTipTwoBtnAction()
	{
		gdk_utils.removeAllChildren(this.box);
		gdk_utils.removeAllChildren(this.view);
		this.bindItemTouch2();
		this.instantiateDisplayBox();
	}

	private void instantiateDisplayBox()
	{
	}

	private void PlayItemTween(GameObject item)
	{
		item.transform.DOShakeRotation(1f, new Vector2(10f, 10f), 10, 180f).SetLoops(1, LoopType.Incremental);
		item.transform.DOShakePosition(1f, new Vector2(10f, 10f), 10, -180f, false).SetLoops(1, LoopType.Incremental);
	}
}
