/*
 * Builds a shop screen with two tabs, a coin shop and gift packages, from GameData's shop and gift
 * tables, and sends each purchase button through SDKManager.ClickPay. OnStart fills the coin
 * label, rebuilds the shop list, binds the package widgets, then opens the tab stored in
 * ShopPanelModule. A successful payment writes flags or coins into GameData and refreshes the
 * affected widgets. A failed or cancelled payment only logs. The close callback runs only if
 * OnData supplied one.
 */
using System;
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;
public class ShopPanel : gdk_base_panel
{
	public RectTransform content;

	public RectTransform CoinIcon;

	public Text coinText;

	public GameObject shopNode;

	public GameObject PackageNode;

	public ShopNovicePackage novicePackage;

	public ShopLimitPackage limitPackage;

	public Text shopText;

	public Text giftText;

	public ShopGiftItem[] gifts;

	/// <summary>
	/// Optional action run after the panel closes. It is set by OnData; while it is null, closing
	/// only closes the panel.
	/// </summary>
	private Action callback;

	public ShopAdItem adItem;

	public ShopNoAdItem noAdItem;

	public Toggle shopToggle;

	public Toggle packageToggle;

	public void OnData(Action _callback)
	{
		this.callback = _callback;
	}

	public override void OnStart()
	{
		this.setText();
		this.setContent();
		this.setPackages();
		// Page 1 opens the package tab. Any other stored value, including the module's default 0,
		// opens the shop tab.
		if (ModuleManger.Module<ShopPanelModule>().GetPage() == 1)
		{
			this.OnChoicePackage();
			this.shopToggle.isOn = false;
			this.packageToggle.isOn = true;
		}
		else
		{
			this.OnChoiceShop();
			this.shopToggle.isOn = true;
			this.packageToggle.isOn = false;
		}
	}

	private void setText()
	{
		this.coinText.text = GameData.coin.ToString();
	}

	/// <summary>
	/// Binds each gift by itype: 1 to the novice package, 2 to the limited package, and 3 to the
	/// next slot in gifts, so the number of type-3 gifts must not exceed gifts.Length. Each gift
	/// needs at least three rawdType and rawdCount entries, because a successful payment turns the
	/// first three into the reward alert.
	/// </summary>
	private void setPackages()
	{
		GameGiftModel[] gameGiftArray = GameData.gameGiftArray;
		int giftIndex = 0;
		GameGiftModel[] array = gameGiftArray;
		for (int i = 0; i < array.Length; i++)
		{
			// giftItem is declared inside the loop, so each purchase delegate below captures its
			// own gift rather than the last one.
			GameGiftModel giftItem = array[i];
			if (giftItem.itype == 1)
			{
				this.novicePackage.OnData(giftItem, delegate
				{
					int shopID = giftItem.shopID;
					string info = giftItem.info;
					string name = giftItem.name;
					SDKManager.ClickPay(shopID, 1, info, name, gdk_stringPlus.string2float(giftItem.dollar), delegate(bool code)
					{
						if (!code)
						{
							gdk_game_manager.log("取消购买", 2f);
						}
						else
						{
							gdk_game_manager.log("购买成功", 2f);
							GameData.buyNewerGift = true;
							DayModel[] array2 = new DayModel[3];
							for (int j = 0; j < 3; j++)
							{
								array2[j] = new DayModel
								{
									rewardType = giftItem.rawdType[j],
									rewardCount = giftItem.rawdCount[j]
								};
							}
							GameManager.showRewardsAlert(array2);
							// Re-running the check after a paid novice package hides that package
							// and shows the limited package in its place.
							this.OnCheckGift();
						}
					});
				});
			}
			if (giftItem.itype == 2)
			{
				this.limitPackage.OnData(giftItem, delegate
				{
					int shopID = giftItem.shopID;
					string info = giftItem.info;
					string name = giftItem.name;
					SDKManager.ClickPay(shopID, 1, info, name, gdk_stringPlus.string2float(giftItem.dollar), delegate(bool code)
					{
						if (!code)
						{
							gdk_game_manager.log("取消购买", 2f);
						}
						else
						{
							gdk_game_manager.log("购买成功", 2f);
							GameData.buyWeekGift = true;
							DayModel[] array2 = new DayModel[3];
							for (int j = 0; j < 3; j++)
							{
								array2[j] = new DayModel
								{
									rewardType = giftItem.rawdType[j],
									rewardCount = giftItem.rawdCount[j]
								};
							}
							GameManager.showRewardsAlert(array2);
							this.limitPackage.OnUIUpdate();
						}
					});
				});
			}
			if (giftItem.itype == 3)
			{
				this.gifts[giftIndex].OnData(giftItem, delegate
				{
					int shopID = giftItem.shopID;
					string info = giftItem.info;
					string name = giftItem.name;
					SDKManager.ClickPay(shopID, 1, info, name, gdk_stringPlus.string2float(giftItem.dollar), delegate(bool code)
					{
						if (!code)
						{
							gdk_game_manager.log("取消购买", 2f);
						}
						else
						{
							gdk_game_manager.log("购买成功", 2f);
							DayModel[] array2 = new DayModel[3];
							for (int j = 0; j < 3; j++)
							{
								array2[j] = new DayModel
								{
									rewardType = giftItem.rawdType[j],
									rewardCount = giftItem.rawdCount[j]
								};
							}
							GameManager.showRewardsAlert(array2);
						}
					});
				});
				giftIndex++;
			}
		}
		// Decides at build time which of the two packages is visible.
		this.OnCheckGift();
	}
	/// <summary>
	/// The novice package counts as bought once more than three whole days have passed since the
	/// first recorded visit. For example, 3 days 23 hours gives Days 3 and the package is still
	/// offered, while 4 days sets the flag. The flag then shows either the novice package or the
	/// limited package, never both.
	/// </summary>
	private void OnCheckGift()
	{
		if (ModuleManger.Module<ShopPanelModule>().GetNewerTime().Days > 3)
		{
			GameData.buyNewerGift = true;
		}
		if (ModuleManger.Module<ShopPanelModule>().GetBuyNewerGift())
		{
			this.novicePackage.gameObject.SetActive(false);
			this.limitPackage.gameObject.SetActive(true);
		}
		else
		{
			this.novicePackage.gameObject.SetActive(true);
			this.limitPackage.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Only itype 1 entries create list prefabs under content, which is emptied first so a rebuild
	/// does not duplicate them. Entries of itype 2 and 3 reuse the fixed noAdItem and adItem
	/// components, shown or hidden by the shopnoad and shopad switches.
	/// </summary>
	private void setContent()
	{
		gdk_utils.removeAllChildren(this.content);
		GameShopModel[] gameShopArray = GameData.gameShopArray;
		for (int i = 0; i < gameShopArray.Length; i++)
		{
			GameShopModel gameShopModel = gameShopArray[i];
			if (gameShopModel.itype == 3)
			{
				this.adItem.OnData(gameShopModel, delegate
				{
                });
                if (!GameManager.getFuncOpen("shopad"))
				{
					this.adItem.gameObject.SetActive(false);
				}
				else
				{
					this.adItem.gameObject.SetActive(true);
				}
			}
			if (gameShopModel.itype == 2)
			{
				if (!GameManager.getFuncOpen("shopnoad"))
				{
					this.noAdItem.gameObject.SetActive(false);
				}
				else
				{
					this.noAdItem.gameObject.SetActive(true);
				}
				this.noAdItem.OnData(gameShopModel, delegate
				{
					int shopID = gameShopModel.shopID;
					string info = gameShopModel.info;
					string name = gameShopModel.name;
					SDKManager.ClickPay(shopID, 1, info, name, gdk_stringPlus.string2float(gameShopModel.dollar), delegate(bool code)
					{
						if (!code)
						{
							gdk_game_manager.log("取消购买", 2f);
						}
						else
						{
							gdk_game_manager.log("购买成功", 2f);
							GameData.closeAD = true;
							this.noAdItem.OnUIUpdate();
						}
					});
				});
			}
			if (gameShopModel.itype == 1)
			{
				GameObject shopItem = gdk_game_manager.loadPrefab(ItemID.ShopPanelItem);
				shopItem.transform.SetParent(this.content, false);
				shopItem.GetComponent<ShopPanelItem>().OnData(gameShopModel, delegate
				{
					int _shopID = gameShopModel.shopID;
					string info = gameShopModel.info;
					string name = gameShopModel.name;
					SDKManager.ClickPay(_shopID, 1, info, name, gdk_stringPlus.string2float(gameShopModel.dollar), delegate(bool code)
					{
						if (!code)
						{
							gdk_game_manager.log("取消购买", 2f);
						}
						else
						{
							gdk_game_manager.log("购买成功", 2f);
							// The alert is shown before the coins are added, and setText then
							// refreshes the label from the updated GameData.coin.
							GameManager.showAddCoinAlert(gameShopModel.coin, 2);
							GameManager.addCoin(gameShopModel.coin);
							// Buying shopID 950 also sets closeAD, which ShopPanelItem checks to
							// remove that entry the next time the list is built.
							if (_shopID == 950)
							{
								GameData.closeAD = true;
							}
							this.setText();
						}
					});
				});
			}
		}
	}

	public void OnShowSettingClick()
	{
		gdk_game_manager.showSetting(SettingID.SETTING);
		gdk_game_manager.PlaySound(AudioID.click);
	}

	/// <summary>
	/// Closes the panel first, then runs the optional callback from OnData.
	/// </summary>
	public void OncloseClick()
	{
		this.close();
		if (this.callback != null)
		{
			this.callback();
		}
	}
	public void OnShowSelectClick()
	{
		gdk_game_manager.PlaySound(AudioID.click);
		this.OncloseClick();
	}
	/// <summary>
	/// OnChoiceShop and OnChoicePackage swap which node is active and colour the chosen tab label
	/// blue and the other white.
	/// </summary>
	public void OnChoiceShop()
	{
		this.shopNode.SetActive(true);
		this.PackageNode.SetActive(false);
		this.shopText.color = Color.blue;
		this.giftText.color = Color.white;
	}
	public void OnChoicePackage()
	{
		this.shopNode.SetActive(false);
		this.PackageNode.SetActive(true);
		this.shopText.color = Color.white;
		this.giftText.color = Color.blue;
	}
}
