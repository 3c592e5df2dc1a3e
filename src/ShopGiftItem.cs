/*
 * Fills a regular gift pack entry from a GameGiftModel: price text, an optional bonus-percent
 * badge, per-reward counts and icons, and a button that plays a click and runs the caller's
 * callback. Rewards are matched by index, so rawdCount, rawdType, rardCounts and rawdIcons must
 * line up. The icon step reads counts through myGiftInfo, which OnData assigns first.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

/*
        普通礼包
*/
public class ShopGiftItem : gdk_base_layer
{

    public RectTransform btn;
    public Text MoneyText;

    public RectTransform addIcon02;
    public Image[] rawdIcons;
    public Text[] rardCounts;


    private GameGiftModel myGiftInfo;


    public void OnData(GameGiftModel gameGiftModel, System.Action callback)
    {
        myGiftInfo = gameGiftModel;
        MoneyText.text ="$"+ gameGiftModel.dollar;

        // The bonus arrives as a string and shows only when it is above 0, as a percentage; for
        // example, "0.5" shows "+50%".
        float addScale = gameGiftModel.addScale.string2float();
        bool hadAddIcon02 = addScale > 0;

        addIcon02.gameObject.SetActive(hadAddIcon02);
        if (hadAddIcon02)
        {
            addIcon02.FindChild("Text").GetComponent<Text>().text = "+" + (addScale * 100).ToString() + "%";
        }

        // Listeners accumulate, so binding the same item twice makes one click run the callback
        // twice.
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
        // Loops over the model's counts, so rardCounts needs at least that many entries or
        // indexing throws.
        for(int i = 0; i < counts.Length; i++)
        {
            rardCounts[i].text = "x"+counts[i].ToString();
        }
    }

    void setRewardIcon(int[] types)
    {
        // Each icon uses the count at the same index, which setIcon needs to choose a coin sprite.
        for (int i = 0; i < types.Length; i++)
        {
            setIcon(rawdIcons[i], types[i], myGiftInfo.rawdCount[i]);
        }
    }

    /// <summary>
    /// Coin rewards (type 2) choose a sprite by amount: 3000, 5000 and 10000 each have their own,
    /// and any other amount gets the common sprite. Types 3 to 7 map to fixed item sprites. Any
    /// other type keeps the current sprite, and SetNativeSize then resizes the image to it.
    /// </summary>
    void setIcon(Image img, int rewardType, int rewardCount)
    {
        switch (rewardType)
        {
            case 2://金币
                switch (rewardCount)
                {
                    case 3000:
                        img.sprite = gdk_game_manager.loadSprite("UI/Shop/store_j_zs7");
                        break;
                    case 5000:
                        img.sprite = gdk_game_manager.loadSprite("UI/Shop/store_j_zs8");
                        break;
                    case 10000:
                        img.sprite = gdk_game_manager.loadSprite("UI/Shop/store_j_zs9"); 
                        break;
                    default:
                        img.sprite = gdk_game_manager.loadSprite("UI/Shop/common_zs");
                        break;
                }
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

}
