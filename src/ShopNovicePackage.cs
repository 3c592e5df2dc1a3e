/*
 * Fills a gift pack entry from a GameGiftModel: price, an optional bonus badge, reward counts and
 * icons matched by index, and a button that plays a click and runs the caller's callback. It also
 * copies a TimeSpan from ShopPanelModule into _curTime when it binds.
 */
using Assets.Scripts.GDK;
using GDK;
using System;
using UnityEngine;
using UnityEngine.UI;

/*
        新手礼包
*/
public class ShopNovicePackage : gdk_base_layer
{

    public RectTransform btn;
    public Text MoneyText;

    public RectTransform addIcon02;
    public Image[] rawdIcons;
    public Text[] rardCounts;
    public Text daojishiText;


    private GameGiftModel myGiftInfo;

    private TimeSpan _curTime;
    private Coroutine tickCor;



    public void OnData(GameGiftModel gameGiftModel, System.Action callback)
    {
        myGiftInfo = gameGiftModel;
        MoneyText.text = "$"+gameGiftModel.dollar;

        float addScale = gameGiftModel.addScale.string2float();
        bool hadAddIcon02 = addScale > 0;

        // The badge shows only for a bonus above 0, as a percentage; for example, "0.5" gives
        // "+50%".
        addIcon02.gameObject.SetActive(hadAddIcon02);
        if (hadAddIcon02)
        {
            addIcon02.FindChild("Text").GetComponent<Text>().text = "+" + (addScale * 100).ToString() + "%";
        }

        // Listeners accumulate, so binding twice makes one click run the callback twice.
        btn.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            gdk_game_manager.PlaySound(AudioID.click);
            callback();
        });

        setReward(gameGiftModel.rawdCount);
        setRewardIcon(gameGiftModel.rawdType);

        // The value is taken once, when OnData runs.
        _curTime = (ModuleManger.Module<ShopPanelModule>()).GetNewerTime();
    }

    void setReward(int[] counts)
    {
        // Counts drive the loop, so rardCounts must have at least as many entries as the model's
        // counts.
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
    /// Coins always use the common sprite, and types 3 to 7 use fixed item sprites. Unknown types
    /// keep the current sprite, which SetNativeSize still applies to.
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

}
