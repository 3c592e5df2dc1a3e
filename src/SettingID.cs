/*
    配置 常量
*/

public class SettingID
{
    private static string PATH = "Prefabs/Settings/";
    /// <summary>
    /// PATH must stay declared above SETTING, because static initializers run in textual order;
    /// SETTING then becomes "Prefabs/Settings/GameSetting".
    /// </summary>
    public static string SETTING = PATH+ "GameSetting";

}
