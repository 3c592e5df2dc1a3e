/*
 * Fills the limited-time pack entry from a GameGiftModel: a bonus badge, reward counts and icons
 * matched by index, and a button that plays a click and runs the caller's callback. OnUIUpdate
 * follows ShopPanelModule's weekly-gift purchase flag. When the gift is bought, it shows the
 * purchased flag, greys the icon, shows "next week" and disables the button; otherwise it restores
 * them and shows the price.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

/*
        限时礼包
*/
public class ShopLimitPackage : gdk_base_layer
{

    public RectTransform btn;
    public Text MoneyText;
    public Image iconImage;
    public GameObject purchasedFlag;

    public RectTransform addIcon02;
    public Image[] rawdIcons;
    public Text[] rardCounts;

    private GameGiftModel myGiftInfo;


    public void OnData(GameGiftModel gameGiftModel, System.Action callback)
    {
        myGiftInfo = gameGiftModel;
        // The model is stored first because OnUIUpdate reads its dollar price.
        OnUIUpdate();

        // The badge shows only for a bonus above 0, as a percentage; for example, "0.5" becomes
        // "+50%".
        float addScale = gameGiftModel.addScale.string2float();
        bool hadAddIcon02 = addScale > 0;

        addIcon02.gameObject.SetActive(hadAddIcon02);
        if (hadAddIcon02)
        {
            addIcon02.FindChild("Text").GetComponent<Text>().text = "+" + (addScale * 100).ToString() + "%";
        }

        // Listeners accumulate, so each extra OnData call adds another callback run per click.
        btn.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            gdk_game_manager.PlaySound(AudioID.click);
            callback();
        });

        setReward(gameGiftModel.rawdCount);
        setRewardIcon(gameGiftModel.rawdType);
    }

    void setReward(int[] counts)
    {
        // rardCounts must have at least as many entries as the model's counts.
        for (int i = 0; i < counts.Length; i++)
        {
            rardCounts[i].text = "x" + counts[i].ToString();
        }
    }

    void setRewardIcon(int[] types)
    {
        for (int i = 0; i < types.Length; i++)
        {
            setIcon(rawdIcons[i], types[i]);
        }
    }

    /// <summary>
    /// Coins always use the common sprite whatever the amount, and types 3 to 7 use fixed item
    /// sprites. Other types keep the current sprite before SetNativeSize.
    /// </summary>
    void setIcon(Image img, int rewardType)
    {
        switch (rewardType)
        {
            case 2://金币
                img.sprite = gdk_game_manager.loadSprite("UI/Shop/common_zs");
                break;
            case 3://闪电
                img.sprite = gdk_game_manager.loadSprite("UI/Game/dj_2");
                break;
            case 4://扫网
                img.sprite = gdk_game_manager.loadSprite("UI/Game/dj_1");
                break;
            case 5:
                img.sprite = gdk_game_manager.loadSprite("UI/Game/dj_5");
                break;
            case 6:
                img.sprite = gdk_game_manager.loadSprite("UI/Game/dj_3");
                break;
            case 7:
                img.sprite = gdk_game_manager.loadSprite("UI/Game/dj_4");
                break;
        }
        img.SetNativeSize();
    }

    /// <summary>
    /// Each branch sets all four visuals, so calling this again after the purchase state changes
    /// fully switches the entry either way.
    /// </summary>
    public void OnUIUpdate()
    {
        if ((ModuleManger.Module<ShopPanelModule>()).GetBuyWeekerGift())
        {
            purchasedFlag.SetActive(true);
            iconImage.color = Color.grey;
            MoneyText.text = "next week";
            btn.GetComponent<Button>().interactable = false;
        }
        else
        {
            btn.GetComponent<Button>().interactable = true;
            iconImage.color = Color.white;
            purchasedFlag.SetActive(false);
            MoneyText.text = "$" + myGiftInfo.dollar;
        }
    }
}
