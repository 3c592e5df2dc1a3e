using UnityEngine;

/// <summary>
/// Player state. Progress is kept in PlayerPrefs under each member's own name, so it survives
/// restarts; selectIndex and the boot configs live in memory only.
/// </summary>
public static class GameData
{
    public static int coin { get { return PlayerPrefs.GetInt("coin", 0); } set { PlayerPrefs.SetInt("coin", value); } }
    public static int stars { get { return PlayerPrefs.GetInt("stars", 0); } set { PlayerPrefs.SetInt("stars", value); } }
    /// <summary>
    /// Highest unlocked level, 1-based; a new player starts at level 1.
    /// </summary>
    public static int index { get { return PlayerPrefs.GetInt("index", 1); } set { PlayerPrefs.SetInt("index", value); } }
    public static int curLight { get { return PlayerPrefs.GetInt("curLight", 0); } set { PlayerPrefs.SetInt("curLight", value); } }
    public static int useBallIndex { get { return PlayerPrefs.GetInt("useBallIndex", 0); } set { PlayerPrefs.SetInt("useBallIndex", value); } }
    /// <summary>
    /// JSON List&lt;LevelNoteModel&gt;; "" = no level played yet.
    /// </summary>
    public static string levelNote { get { return PlayerPrefs.GetString("levelNote", ""); } set { PlayerPrefs.SetString("levelNote", value); } }
    /// <summary>
    /// JSON List&lt;int&gt; of the DayOfYear of each sign-in; starts as an empty list.
    /// </summary>
    public static string dailyRecod { get { return PlayerPrefs.GetString("dailyRecod", "[]"); } set { PlayerPrefs.SetString("dailyRecod", value); } }
    /// <summary>
    /// JSON DateTime of the first shop visit; "" (never null) until then.
    /// </summary>
    public static string newerEnter { get { return PlayerPrefs.GetString("newerEnter", ""); } set { PlayerPrefs.SetString("newerEnter", value); } }
    public static int dayFirstLogin { get { return PlayerPrefs.GetInt("dayFirstLogin", 0); } set { PlayerPrefs.SetInt("dayFirstLogin", value); } }
    public static int dayLookAd { get { return PlayerPrefs.GetInt("dayLookAd", 0); } set { PlayerPrefs.SetInt("dayLookAd", value); } }
    public static bool buyNewerGift { get { return PlayerPrefs.GetInt("buyNewerGift", 0) == 1; } set { PlayerPrefs.SetInt("buyNewerGift", value ? 1 : 0); } }
    public static bool buyWeekGift { get { return PlayerPrefs.GetInt("buyWeekGift", 0) == 1; } set { PlayerPrefs.SetInt("buyWeekGift", value ? 1 : 0); } }
    public static bool closeAD { get { return PlayerPrefs.GetInt("closeAD", 0) == 1; } set { PlayerPrefs.SetInt("closeAD", value ? 1 : 0); } }
    /// <summary>
    /// JSON List&lt;int&gt; of the five tool counts, kept by GameSceneModule; "" = no tools.
    /// </summary>
    public static string tools { get { return PlayerPrefs.GetString("tools", ""); } set { PlayerPrefs.SetString("tools", value); } }

    /// <summary>
    /// Level being played; set before the play scene loads.
    /// </summary>
    public static int selectIndex = 1;

    // Configs loaded at boot by LogoScene.
    public static GameConfigModel gameConfig;
    public static DayModel[] DaysArray;
    public static DayModel[] Days7Array;
    public static GameShopModel[] gameShopArray;
    public static GameGiftModel[] gameGiftArray;
    public static BallModel[] ballArray;
}
