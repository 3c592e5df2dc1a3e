/*
 * Shows a two-stage skill tutorial: alert 8 appears first, and the view with its arrow appears
 * after a one-second delay. Clicking the tip button reveals ListBoxBg, clears box and view, and
 * attaches alert 9. showSelectCanvas lays out one button per letter in ListBox, and choosing any
 * letter destroys the guide.
 */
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
		Vector3 editPos = this.arrow.localPosition;
		// Subtracting a negative offset starts the arrow 50 units right of its resting spot.
		this.arrowMove(this.arrow, editPos - new Vector3(-50f, 0f, 0f), editPos);
	}

	private void bindItemTouch()
	{
		GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
		guideAlert.GetComponent<GuideAlert>().OnData(8);
		guideAlert.transform.SetParent(this.box);
	}

	private void bindItemTouch2()
	{
		GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
		guideAlert.GetComponent<GuideAlert>().OnData(9);
		guideAlert.transform.SetParent(this.box);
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

	/// <summary>
	/// Spaces n letters at steps of 360/n degrees at distance 148; for example, 4 letters sit at 0,
	/// 90, 180 and 270 degrees. Scale is 6/n capped at 1.2, so five or fewer letters share the cap
	/// and 8 letters get 0.75.
	/// </summary>
	private void showSelectCanvas(char[] selectArr)
	{
		gdk_utils.removeAllChildren(this.ListBox);
		double angleStep = 360.0 / selectArr.Length;
		int letterIndex = 0;
		for (int i = 0; i < selectArr.Length; i++)
		{
			string letter = selectArr[i].ToString();
			double[] pos = Utils.hypotenuse(148.0, angleStep * letterIndex);
			letterIndex++;
			GameObject item = gdk_game_manager.loadPrefab(ItemID.TipSkillSelectItemPrefab);
			gdk_utils.FindChild(item.transform, "textStr").GetComponent<Text>().text = letter;
			item.SetActive(true);
			float scale = 6f / selectArr.Length;
            if (scale > 1.2f)
            {
				scale = 1.2f;
            }
			item.transform.localScale = new Vector3(scale, scale, 1f);
			item.transform.position = new Vector3((float)pos[0], (float)pos[1], -100f);
			// With worldPositionStays false, the item keeps its local position and scale, which
			// are now relative to ListBox.
			item.transform.SetParent(this.ListBox, false);
			gdk_utils.NewButton(item).gameObject.GetComponent<Button>().onClick.AddListener(delegate
			{
				// letter is declared inside the loop, so each button's listener captures its own
				// letter.
				this.onClick(letter);
			});
			this.PlayItemTween(item);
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
		// Both shakes last one second with strength 10 and vibrato 10, and a single loop plays
		// each of them once.
		item.transform.DOShakeRotation(1f, new Vector2(10f, 10f), 10, 180f).SetLoops(1, LoopType.Incremental);
		item.transform.DOShakePosition(1f, new Vector2(10f, 10f), 10, -180f, false).SetLoops(1, LoopType.Incremental);
	}
}
