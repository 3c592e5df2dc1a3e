using Assets.Scripts.GDK;
using UnityEngine;

/// <summary>
/// Boot config loader for LogoScene. Each config is a JSON TextAsset under Resources/Configs.
/// </summary>
public class LogoSceneModule : gdk_base_Imodule
{
    public DaysListModel loadDaysJson()
    {
        return loadJson<DaysListModel>("Configs/days");
    }

    public BallListModel loadPiFuJson()
    {
        return loadJson<BallListModel>("Configs/pifu");
    }

    public GameShopListModel loadGameShopJson()
    {
        return loadJson<GameShopListModel>("Configs/gameShop");
    }

    public GameConfigModel loadGameConfigJson()
    {
        return loadJson<GameConfigModel>("Configs/gameConfig");
    }

    T loadJson<T>(string path)
    {
        return JsonUtility.FromJson<T>(Resources.Load<TextAsset>(path).text);
    }
}
