using System;
using Assets.Scripts.GDK;
using UnityStandIn;
using Xunit;

public class StateTests
{
    [Fact]
    public void CoinsLevelToolsAndSignInsSurviveARestart()
    {
        World.Boot();
        Assert.Equal(1, GameData.index);
        Assert.Equal("", GameData.newerEnter);
        int shown = 0;
        Callback<int> onCoin = c => shown = c;
        gdk_game_manager.AddEventListener<int>(EventID.UPDATA_COIN, onCoin);
        GameManager.addCoin(50);
        gdk_game_manager.RemoveEventListener<int>(EventID.UPDATA_COIN, onCoin);
        GameData.index = 3;
        GameManager.OnSignDay(1);
        GDK.ModuleManger.Module<GameSceneModule>().OnGainTools(3, 2);

        World.Restart();
        Assert.Equal(50, shown);
        Assert.Equal(50, GameData.coin);
        Assert.Equal(3, GameData.index);
        Assert.Equal(new[] { DateTime.Today.DayOfYear }, GameManager.GetSignDays());
        Assert.Equal(2, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(1).num);
    }

    [Fact]
    public void RewardsAlertGrantsEveryRewardItShows()
    {
        World.Boot();
        GameManager.showRewardsAlert(new[] { new DayModel { rewardType = 2, rewardCount = 30 }, new DayModel { rewardType = 7, rewardCount = 1 } });
        Assert.Equal(30, GameData.coin);
        Assert.Equal(1, GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(3).num);
        Engine.Step();
        Assert.Equal("x30", UnityEngine.GameObject.Find("count0").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ToolsGoDownWhenUsedAndAnEmptyStockGivesNoTool()
    {
        World.Fresh();
        GameSceneModule tools = GDK.ModuleManger.Module<GameSceneModule>();
        Assert.Null(tools.getToolsNum(0));
        tools.OnGainTools(4, 1);
        tools.OnUseTool(0);
        Assert.Null(tools.getToolsNum(0));
    }
}
