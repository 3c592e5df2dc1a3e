/*
 * Fills one coin-shop entry from a GameShopModel and wires its buy button. Most entries call the
 * purchase callback supplied by ShopPanel, while shopID 900 plays a rewarded advert and grants its
 * coins when the video completes. An entry removes itself instead of showing for shopID 950 once
 * GameData.closeAD is set, and for shopID 900 when the shopad switch is off.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
public class ShopPanelItem : gdk_base_layer
{
	public RectTransform addIcon01;

	public RectTransform addIcon02;

	public RectTransform iconInfoIcon01;

	public RectTransform iconInfoIcon02;

	public Text info;

	public RectTransform btn;

	public Text MoneyText;

	public Image iconImage;

	public GameObject adBtnBG;

	public void OnData(GameShopModel gameShopModel, System.Action callback)
	{
		if (gameShopModel.shopID == 950 && GameData.closeAD)
		{
			Object.Destroy(base.gameObject, 0f);
		}
		else
		{
			this.info.text = gameShopModel.coin.ToString();
			this.MoneyText.text = "$" + gameShopModel.dollar;
			this.addIcon01.gameObject.SetActive(gameShopModel.addType == 1);
			// addScale is a string, and any value above zero shows the second badge as a percent;
			// for example, "0.25" becomes "+25%".
			float addScale = gameShopModel.addScale.string2float();
			bool hadAddIcon02 = addScale > 0f;
			this.addIcon02.gameObject.SetActive(hadAddIcon02);
			if (hadAddIcon02)
			{
				gdk_utils.FindChild(this.addIcon02, "Text").GetComponent<Text>().text = "+" + (addScale * 100f).ToString("G7") + "%";
			}
			this.iconInfoIcon01.gameObject.SetActive(gameShopModel.itype == 1);
			this.iconInfoIcon02.gameObject.SetActive(gameShopModel.itype == 2);
			this.adBtnBG.SetActive(false);
			if (gameShopModel.shopID == 900)
			{
				this.MoneyText.text = string.Empty;
				this.adBtnBG.SetActive(true);
				if (!GameManager.getFuncOpen("shopad"))
				{
					Object.Destroy(base.gameObject, 0f);
					// Destroy takes effect only at the end of the frame, so the return keeps the
					// listener and icon from being set up on an object that is being removed.
					return;
				}
			}
			this.btn.GetComponent<Button>().onClick.AddListener(delegate
			{
				gdk_game_manager.PlaySound(AudioID.click);
				// In the Windows editor the coins are granted at once, and the advert or purchase
				// path below still runs afterwards.
				if (Application.platform == RuntimePlatform.WindowsEditor)
				{
					Debug.Log((object)("编辑器模式下直接获得货币：" + gameShopModel.coin));
					GameManager.addCoin(gameShopModel.coin);
				}
				if (gameShopModel.shopID == 900)
				{
					Debug.Log("播放视频");
					GameManager.PlayAdvert(Advans.SHOPPLAY, "4", delegate
					{
						gdk_game_manager.log("视频完成", 2f);
						GameManager.addCoin(gameShopModel.coin);
					}, delegate
					{
						gdk_game_manager.log("广告遇到其它类型错误失败", 2f);
					}, delegate
					{
						gdk_game_manager.log("视频取消", 2f);
					}, string.Empty);
				}
				else
				{
					callback();
				}
			});
			this.iconImage.sprite = gdk_game_manager.loadSprite("UI/Shop/" + gameShopModel.iconName);
		}
	}
}
