/*
 * Boots the game world once and checks the loaded configs, the six-entry day and ball tables, that
 * the player pool has children, and that the Canvas carries the StartScene component.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using Xunit;

public class BootTests
{
    [Fact]
    public void BootLoadsEveryConfigFillsThePoolsAndShowsTheStartScene()
    {
        World.Boot();
        Assert.NotNull(GameData.gameConfig);
        Assert.Equal(6, GameData.DaysArray.Length);
        Assert.NotEmpty(GameData.Days7Array);
        Assert.NotEmpty(GameData.gameShopArray);
        Assert.NotEmpty(GameData.gameGiftArray);
        Assert.Equal(6, GameData.ballArray.Length);
        Assert.True(PoolPlayer.Instance.GetObj().childCount > 0);
        Assert.NotNull(GameObject.Find("Canvas").GetComponent<StartScene>());
    }
}
