using System;
using System.Collections.Generic;
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game-wide facade: sign-in records, coins, rewards and their alerts, ads, remote switches,
/// analytics and the boot config setters.
/// </summary>
public static class GameManager
{
    /// <summary>
    /// Reward icons by rewardType, from 2 (coins) to 7, as the daily and shop rows show them.
    /// </summary>
    static string[] REWARD_ICONS = { "UI/Common/common_zs", "UI/Game/dj_2", "UI/Game/dj_1", "UI/Game/dj_5", "UI/Game/dj_3", "UI/Game/dj_4" };

    public static List<int> GetSignDays()
    {
        return SimpleJson.SimpleJson.DeserializeObject<List<int>>(GameData.dailyRecod);
    }

    /// <summary>
    /// Records today as signed; the count of records is the day reached.
    /// </summary>
    public static void OnSignDay(int day)
    {
        List<int> days = GetSignDays();
        days.Add(DateTime.Today.DayOfYear);
        GameData.dailyRecod = SimpleJson.SimpleJson.SerializeObject(days);
    }

    public static void addCoin(int delta)
    {
        GameData.coin += delta;
        gdk_game_manager.DispachEvent<int>(EventID.UPDATA_COIN, GameData.coin);
    }

    /// <summary>
    /// Shows one reward; the caller grants it.
    /// </summary>
    public static void showAddCoinAlert(int count, int rewardType)
    {
        showRewards(AlertID.REWARD_COIN_ALERT, new DayModel[] { new DayModel { rewardType = rewardType, rewardCount = count } });
    }

    /// <summary>
    /// Grants every reward (coins or tools) and shows them together.
    /// </summary>
    public static void showRewardsAlert(DayModel[] rewards)
    {
        for (int i = 0; i < rewards.Length; i++)
        {
            ModuleManger.Module<GameSceneModule>().OnGainTools(rewards[i].rewardType, rewards[i].rewardCount);
        }
        showRewards(AlertID.REWARD_S_ALERT, rewards);
    }

    /// <summary>
    /// Reward i is shown on the alert's children named "count{i}" (Text, "xN") and "icon{i}"
    /// (Image).
    /// </summary>
    static void showRewards(string alertId, DayModel[] rewards)
    {
        gdk_game_manager.showAlert(alertId, delegate (GameObject node)
        {
            for (int i = 0; i < rewards.Length; i++)
            {
                gdk_utils.FindChild(node.transform, "count" + i).GetComponent<Text>().text = "x" + rewards[i].rewardCount;
                gdk_utils.FindChild(node.transform, "icon" + i).GetComponent<Image>().sprite = gdk_game_manager.loadSprite(REWARD_ICONS[rewards[i].rewardType - 2]);
            }
        });
    }

    /// <summary>
    /// Plays an ad through the SDK. The result code follows the SDK modules' CallBackCode:
    /// 1 success, 2 cancel, anything else failed.
    /// </summary>
    public static void PlayAdvert(string adId, string adType, Action onDone, Action onFail, Action onCancel, string extraJson = "")
    {
        SDKManager.ClickAdvert(adId, adType, delegate (int code)
        {
            if (code == 1)
                onDone();
            else if (code == 2)
                onCancel();
            else
                onFail();
        }, extraJson);
    }

    #region remote switches

    /// <summary>
    /// Master ad switch: the GM "videoSwitch" value, 1 = ads on.
    /// </summary>
    public static bool IsOpenAd()
    {
        return SDKManager.videoSwitch == 1;
    }

    public static int getStartLevel()
    {
        return int.Parse(getAdInfo("startLevel", "3"));
    }

    public static int getAllStartLevel()
    {
        return int.Parse(getAdInfo("allStartLevel", "10"));
    }

    public static int getJianGe1()
    {
        return int.Parse(getAdInfo("jiange1", "3"));
    }

    public static int getJianGe2()
    {
        return int.Parse(getAdInfo("jiange2", "2"));
    }

    /// <summary>
    /// Seconds that must pass between two interstitials.
    /// </summary>
    public static int getJiangeTime()
    {
        return int.Parse(getAdInfo("jiangeTime", "10"));
    }

    /// <summary>
    /// Type used instead of a type requested three times in a row: interstitial "2" and "8" swap.
    /// </summary>
    public static string getOtherAdType(string adType)
    {
        return adType == "2" ? "8" : "2";
    }

    /// <summary>
    /// Ad frequency value from the GM "checkHandle" object, or def when the key is missing.
    /// </summary>
    static string getAdInfo(string key, string def)
    {
        return SDKManager.AdInfoSwitch.ContainsKey(key) ? SDKManager.AdInfoSwitch[key].ToString() : def;
    }

    /// <summary>
    /// A function is open unless the GM "functionClose" object gives its key the value "0".
    /// </summary>
    public static bool getFuncOpen(string key)
    {
        return !SDKManager.FuncSwitchList.ContainsKey(key) || SDKManager.FuncSwitchList[key].ToString() != "0";
    }

    #endregion

    #region analytics

    public static void sendCustomEvent(CustomModel m, string value)
    {
        SDKSendEventManager.sendCustomEvent(m.module, m.mevent, m.step, value);
    }

    /// <summary>
    /// The values go as one comma-separated field.
    /// </summary>
    public static void sendCustomEvent(CustomModel m, List<string> values)
    {
        sendCustomEvent(m, string.Join(",", values));
    }

    public static void startGameEvent(int level)
    {
        SDKSendEventManager.startGameEvent(level);
    }

    public static void endGameEvent(int level)
    {
        SDKSendEventManager.endGameEvent(level);
    }

    #endregion

    #region boot configs

    public static void setDaysModelArray(DayModel[] days, DayModel[] day7)
    {
        GameData.DaysArray = days;
        GameData.Days7Array = day7;
    }

    public static void setGameConfig(GameConfigModel config)
    {
        GameData.gameConfig = config;
    }

    public static void setGameShopModelArray(GameShopModel[] shops)
    {
        GameData.gameShopArray = shops;
    }

    public static void setGameGiftModelArray(GameGiftModel[] gifts)
    {
        GameData.gameGiftArray = gifts;
    }

    public static void setPifuModelArray(BallModel[] balls)
    {
        GameData.ballArray = balls;
    }

    #endregion
}
