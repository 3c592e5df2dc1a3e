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
		Vector3 localPosition = this.arrow1.localPosition;
		Vector3 localPosition2 = this.arrow2.localPosition;
		this.arrowMove(this.arrow1, localPosition - new Vector3(50f, 0f, 0f), localPosition);
		this.arrowMove(this.arrow2, localPosition2 - new Vector3(-50f, 0f, 0f), localPosition2);
	}

	private void bindItemTouch()
	{
		GameObject gameObject = gdk_game_manager.loadPrefab(GuideID.ALERT);
		gameObject.GetComponent<GuideAlert>().OnData(3, delegate
		{
			Object.Destroy(base.gameObject, 0.1f);
		});
		gameObject.transform.SetParent(this.box);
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
