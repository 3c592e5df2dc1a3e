/*
 * Drives the daily sign-in panel from the main menu as a player would. Each test boots afresh, can
 * seed earlier sign days into GameData.dailyRecod as a JSON list of day-of-year numbers, then
 * clicks the sign button. It checks coins, tool counts, the reward alert texts, the ticked rows,
 * the platform event and what World.Restart keeps. Open, SignedRows and Shown read the panel and
 * the alert layer by scene path, so they depend on those object names staying as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class DailyTests
{
    /// <summary>The sign records of the given number of days before today, as GameManager.OnSignDay keeps them.</summary>
    static void SignedBefore(int days)
    {
        // The seeded days are consecutive and end yesterday. For days = 2, d = 1 and d = 2 give
        // offsets -2 and -1, so today becomes the third day in a row.
        GameData.dailyRecod = SimpleJson.SimpleJson.SerializeObject(Enumerable.Range(1, days).Select(d => DateTime.Today.AddDays(d - days - 1).DayOfYear).ToList());
    }

    static void Click(GameObject go)
    {
        Engine.Click(go);
        // One frame lets the click's handlers and any alert they spawn run before the caller
        // asserts.
        Engine.Step();
    }

    /// <summary>The main menu's daily button, as a player presses it.</summary>
    static DailyPanel Open()
    {
        Click(GameObject.Find("DailyBtn"));
        Transform layer = GameObject.Find("panelLayer").transform;
        // The newest panel is the last child of panelLayer, so this returns the one just opened
        // even if older panels remain.
        return layer.GetChild(layer.childCount - 1).GetComponent<DailyPanel>();
    }

    static List<bool> SignedRows(DailyPanel panel)
    {
        List<bool> rows = new List<bool>();
        // Only the rows under scrollContent are counted, which is why the tests see six rows; the
        // seventh day's tick is read from sevenItemBox instead.
        for (int i = 0; i < panel.scrollContent.childCount; i++)
            rows.Add(panel.scrollContent.GetChild(i).Find("Signed").gameObject.activeSelf);
        return rows;
    }

    static string Shown(string alert, string child)
    {
        // Alerts are found by their "(Clone)" instance name under alertLayer, and one count text
        // is read from the child path.
        return GameObject.Find("alertLayer").transform.Find(alert + "(Clone)/" + child).GetComponent<Text>().text;
    }

    [Fact]
    public void SigningGrantsTheDaysRewardShowsItReportsItAndKeepsItAfterARestart()
    {
        World.Boot();
        DailyPanel panel = Open();
        // On a first sign nothing is ticked yet, and the seventh-day box already shows its own
        // amount.
        Assert.Equal(new[] { false, false, false, false, false, false }, SignedRows(panel));
        Assert.Equal("x500", panel.sevenItemBox.Find("Count1").GetComponent<Text>().text);

        Click(panel.signButton.gameObject);
        Assert.Equal(100, GameData.coin);
        Assert.Equal("x100", Shown("RewardCoinAlert", "count0"));
        Assert.Equal(new[] { true, false, false, false, false, false }, SignedRows(panel));
        Assert.False(panel.signButton.interactable);
        // Exactly one platform event is recorded, and its last field is the sign day, 1 here.
        Assert.EndsWith("|1017|每日签到|日期及连续天数|0|0|null|1", Assert.Single(World.Platform.events));

        // Restart reloads saved data, so the coins and the one-entry record must have been stored;
        // only today is present because nothing was seeded.
        World.Restart();
        Assert.Equal(100, GameData.coin);
        Assert.Equal(new[] { DateTime.Today.DayOfYear }, GameManager.GetSignDays());
    }

    [Fact]
    public void OnTheSeventhDayTheWholeBundleIsGrantedAndShown()
    {
        World.Boot();
        // Six earlier days make today the seventh, which grants the whole bundle.
        SignedBefore(6);
        DailyPanel panel = Open();
        Assert.Equal(7, panel.curSignDay);

        Click(panel.signButton.gameObject);
        Assert.Equal(500, GameData.coin);
        // getToolsNum is indexed by a position in rewardTypes, so the reward type is first turned
        // into its index.
        Assert.Equal(2, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(Array.IndexOf(GameSceneModule.rewardTypes, 3)).num);
        Assert.Equal(2, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(Array.IndexOf(GameSceneModule.rewardTypes, 5)).num);
        Assert.Equal(new[] { "x500", "x2", "x2" }, new[] { 0, 1, 2 }.Select(i => Shown("RewardsAlert", "count" + i)));
        Assert.True(panel.sevenItemBox.Find("Signed").gameObject.activeSelf);
        Assert.EndsWith("|null|7", World.Platform.events.Last());
    }

    [Fact]
    public void ASecondSignInTheSameDayGrantsNothingAndTheReopenedPanelShowsTheDaySigned()
    {
        World.Boot();
        SignedBefore(2);
        DailyPanel panel = Open();
        Assert.Equal(3, panel.curSignDay);
        Click(panel.signButton.gameObject);
        // The second click on the same day must add nothing, so the type 4 tool count stays at 1.
        Click(panel.signButton.gameObject);
        Assert.Equal(1, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(Array.IndexOf(GameSceneModule.rewardTypes, 4)).num);
        Click(panel.transform.Find("CloseBtn").gameObject);
        Assert.Null(GameObject.Find("DailyPanel(Clone)"));

        panel = Open();
        // Two seeded days plus today give three ticked rows when the panel is reopened.
        Assert.Equal(new[] { true, true, true, false, false, false }, SignedRows(panel));
        Assert.False(panel.signButton.interactable);
        Click(panel.signButton.gameObject);
        Assert.Equal(1, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(Array.IndexOf(GameSceneModule.rewardTypes, 4)).num);
        // The record still holds three days, so the refused click added no duplicate.
        Assert.Equal(3, GameManager.GetSignDays().Count);
    }

    [Fact]
    public void AfterTheSeventhDayTheCycleStartsAgainAtDayOne()
    {
        World.Boot();
        // Seven earlier days close a cycle, so today counts as day 1 again and no row or
        // seventh-day tick shows.
        SignedBefore(7);
        DailyPanel panel = Open();
        Assert.Equal(1, panel.curSignDay);
        Assert.DoesNotContain(true, SignedRows(panel));
        Assert.False(panel.sevenItemBox.Find("Signed").gameObject.activeSelf);

        Click(panel.signButton.gameObject);
        Assert.Equal(100, GameData.coin);
        // After signing, the record is reset to today alone rather than extended.
        Assert.Equal(new[] { DateTime.Today.DayOfYear }, GameManager.GetSignDays());
    }
}
