/*
 * Plays the start menu as a player would: each test boots a fresh player, clicks buttons found by
 * name, advances the engine, then checks which panel or scene component is on screen. Opened reads
 * the newest child of panelLayer, so each panel check assumes the panel just opened was added
 * last. The second test writes saved data before opening the level select, so the list is built
 * from that data.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class StartTests
{
    static T Opened<T>(string button) where T : Component
    {
        Engine.Click(GameObject.Find(button));
        Engine.Step();
        Transform layer = GameObject.Find("panelLayer").transform;
        return layer.GetChild(layer.childCount - 1).GetComponent<T>();
    }

    [Fact]
    public void MainMenuButtonsOpenTheirPanelsAndTheLevelSelect()
    {
        World.Boot();
        Assert.NotNull(Opened<DailyPanel>("DailyBtn"));
        Assert.NotNull(Opened<ShopPanel>("ShopBtn"));
        Assert.NotNull(Opened<ShopPanel>("DiamondShopBtn"));
        Assert.NotNull(Opened<SettingPanel>("SettingBtn"));

        Engine.Click(GameObject.Find("LevelsBtn"));
        Engine.Step();
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<LevelScene>());
    }

    [Fact]
    public void LevelSelectShowsLocksAndStarsOpensAnUnlockedLevelAndGoesBack()
    {
        World.Boot();
        // With index 2, the second item (child 1) opens and the third (child 2) stays locked, as
        // the checks below confirm.
        GameData.index = 2;
        // Two stars on level 1 make the first item show Star2 full and Star3 empty.
        GDK.ModuleManger.Module<LevelSceneModule>().OnLevelStar(1, 2);
        Engine.Click(GameObject.Find("LevelsBtn"));
        Engine.Step();
        Transform content = GameObject.Find("Content").transform;
        Assert.Equal(150, content.childCount);
        Assert.Equal("star_full", content.GetChild(0).Find("Star2").GetComponent<Image>().sprite.name);
        Assert.Equal("star_empty", content.GetChild(0).Find("Star3").GetComponent<Image>().sprite.name);
        Assert.True(content.GetChild(2).Find("Lock").gameObject.activeSelf);

        Engine.Click(content.GetChild(2).gameObject);
        Engine.Step();
        Assert.Equal("关卡未解锁", GameObject.Find("messageLayer").GetComponentInChildren<Text>().text);

        Engine.Click(GameObject.Find("BackBtn"));
        // Going back runs two seconds rather than one step, so the scene change can finish before
        // the start scene is checked.
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<StartScene>());

        // Sets a count of 3 in the first tool slot before the level starts; the win below uses
        // three Quake clicks.
        GameData.tools = "[3,0,0,0,0]";
        Engine.Click(GameObject.Find("LevelsBtn"));
        Engine.Step();
        Engine.Click(GameObject.Find("Content").transform.GetChild(1).gameObject);
        Engine.Step();
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<GameScene>());
        // Child 1 gives selectIndex 2, so the index is one-based.
        Assert.Equal(2, GameData.selectIndex);

        // Won with three Quakes; the pass panel's back returns to the level select, and its back to the menu.
        Engine.Click(GameObject.Find("btnNormal"));
        Engine.Run(0.5f);
        for (int i = 0; i < 3; i++)
        {
            Engine.Click(GameObject.Find("Quake"));
            Engine.Step();
        }
        Engine.Run(1);
        Engine.Click(GameObject.Find("panelLayer").GetComponentInChildren<GamePassPanel>().transform.Find("BackBtn").gameObject);
        Engine.Run(0.5f);
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<LevelScene>());
        Engine.Click(GameObject.Find("BackBtn"));
        Engine.Run(2);
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<StartScene>());
    }
}
