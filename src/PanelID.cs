/// <summary>
/// Panel prefab paths under Resources, passed to showPanel / showAlert.
/// </summary>
public class PanelID
{
    private static string PATH = "Prefabs/Panels/";
    public static string SHOP = PATH + "ShopPanel";
    /// <summary>
    /// The same shop prefab; the caller picks the page (ShopPanelModule.SetPage).
    /// </summary>
    public static string DIAMONDSHOP = PATH + "ShopPanel";
    public static string DAYLY = PATH + "DailyPanel";
    public static string ACHIEVE = PATH + "AchievePanel";
    public static string SETTING = PATH + "SettingPanel";
    public static string GAMEEND = PATH + "GameEndPanel";
    public static string GAMEPASS = PATH + "GamePassPanel";
    public static string USEDAOJU = PATH + "UseDaojuPanel";
}
