using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class GdkTests
{
    [Fact]
    public void ListenersAddedInOnLoadAreGoneAfterUnLoad()
    {
        World.Fresh();
        GameObject go = new GameObject("StarBox");
        StarBox box = go.AddComponent<StarBox>();
        box.text = go.AddComponent<Text>();
        GameData.stars = 4;
        gdk_game_manager.DispachEvent<int>(EventID.UPDATA_STAR, 4);
        Assert.Equal("4", box.text.text);

        Text text = box.text;
        Object.Destroy(go);
        Engine.Step();
        GameData.stars = 9;
        gdk_game_manager.DispachEvent<int>(EventID.UPDATA_STAR, 9);
        Assert.Equal("4", text.text);
    }
}
