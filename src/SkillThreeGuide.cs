using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class SkillThreeGuide : BaseGuideLayer
{
	public RectTransform arrow;

	public RectTransform ListBox;

	public RectTransform ListBoxBg;

	public override void OnStart()
	{
		this.bindItemTouch();
		this.view.gameObject.SetActive(false);
		this.ListBoxBg.gameObject.SetActive(false);
		gdk_runTime.setTimeOut(delegate
		{
			this.view.gameObject.SetActive(true);
			this.showBtns();
		}, 1f, null, null);
	}

	private void showBtns()
	{
		Vector3 localPosition = this.arrow.localPosition;
		this.arrowMove(this.arrow, localPosition - new Vector3(-50f, 0f, 0f), localPosition);
	}

	private void bindItemTouch()
	{
		GameObject gameObject = gdk_game_manager.loadPrefab(GuideID.ALERT);
		gameObject.GetComponent<GuideAlert>().OnData(8);
		gameObject.transform.SetParent(this.box);
	}

	private void bindItemTouch2()
	{
		GameObject gameObject = gdk_game_manager.loadPrefab(GuideID.ALERT);
		gameObject.GetComponent<GuideAlert>().OnData(9);
		gameObject.transform.SetParent(this.box);
	}

	public void OnTipThreeBtnClick()
	{
		this.ListBoxBg.gameObject.SetActive(true);
		gdk_game_manager.PlaySound(AudioID.click);
		this.OnTipThreeBtnAction();
	}

	private void OnTipThreeBtnAction()
	{
		gdk_utils.removeAllChildren(this.box);
		gdk_utils.removeAllChildren(this.view);
		this.bindItemTouch2();
		this.instantiateDisplayBox();
	}

	private void showSelectCanvas(char[] selectArr)
	{
		gdk_utils.removeAllChildren(this.ListBox);
		double num = 360.0 / selectArr.Length;
		int num2 = 0;
		for (int i = 0; i < selectArr.Length; i++)
		{
			string text = selectArr[i].ToString();
			double[] array = Utils.hypotenuse(148.0, num * (double)num2);
			num2++;
			GameObject gameObject = gdk_game_manager.loadPrefab(ItemID.TipSkillSelectItemPrefab);
			((Component)gdk_utils.FindChild(gameObject.transform, "textStr")).GetComponent<Text>().text = text;
			gameObject.SetActive(true);
			float num3 = 6f / (float)selectArr.Length;
            if (num3 > 1.2f)
            {
				num3 = 1.2f;
            }
			gameObject.transform.localScale = new Vector3(num3, num3, 1f);
			gameObject.transform.position = new Vector3((float)array[0], (float)array[1], -100f);
			gameObject.transform.SetParent(this.ListBox, false);
			((Component)gdk_utils.NewButton(gameObject)).gameObject.GetComponent<Button>().onClick.AddListener(delegate
			{
				this.onClick(text);
			});
			this.PlayItemTween(gameObject);
		}
	}

	private void instantiateDisplayBox()
	{
	}

	private void onClick(string str)
	{
		Object.Destroy(base.gameObject, 0f);
		gdk_game_manager.PlaySound(AudioID.skill_choose);
	}

	private void PlayItemTween(GameObject item)
	{
		ShortcutExtensions.DOShakeRotation(item.transform, 1f, new Vector2(10f, 10f), 10, 180f).SetLoops(1, LoopType.Incremental);
		ShortcutExtensions.DOShakePosition(item.transform, 1f, new Vector2(10f, 10f), 10, -180f, false).SetLoops(1, LoopType.Incremental);
	}
}
