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
		Vector3 localPosition = this.arrow.localPosition;
		this.arrowMove(this.arrow, localPosition - new Vector3(50f, 0f, 0f), localPosition);
	}

	private void bindItemTouch()
	{
		GameObject gameObject = gdk_game_manager.loadPrefab(GuideID.ALERT);
		RectTransform component = gameObject.GetComponent<RectTransform>();
		gameObject.GetComponent<GuideAlert>().OnData(6);
		component.SetParent(this.box);
	}

	private void bindItemTouch2()
	{
		GameObject gameObject = gdk_game_manager.loadPrefab(GuideID.ALERT);
		RectTransform component = gameObject.GetComponent<RectTransform>();
		gameObject.GetComponent<GuideAlert>().OnData(7);
		component.SetParent(this.box);
		component.localPosition = new Vector2(0f, -300f);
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
		ShortcutExtensions.DOShakeRotation(item.transform, 1f, new Vector2(10f, 10f), 10, 180f).SetLoops(1, LoopType.Incremental);
		ShortcutExtensions.DOShakePosition(item.transform, 1f, new Vector2(10f, 10f), 10, -180f, false).SetLoops(1, LoopType.Incremental);
	}
}
