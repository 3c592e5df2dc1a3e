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
}
