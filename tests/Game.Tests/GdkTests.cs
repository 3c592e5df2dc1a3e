using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class GdkTests
{
    [Fact]
    public void PanelOpenedByIdShowsOnThePanelLayerAndCloseTakesItAway()
    {
        World.Boot();
        gdk_game_manager.showPanel(PanelID.ACHIEVE);
        Transform layer = GameObject.Find("panelLayer").transform;
        AchievePanel panel = layer.GetChild(0).GetComponent<AchievePanel>();
        Assert.Equal(5, panel.scrollContent.childCount);

        panel.OnCloseClick();
        Engine.Step();
        Assert.True(panel == null);
        Assert.Equal(0, layer.childCount);
    }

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

    [Fact]
    public void EventsReachTheirListenerWithTheirPayloadAndNoListenerIsNoFault()
    {
        int got = 0;
        Callback<int> handler = v => got = v;
        gdk_game_manager.AddEventListener<int>("TEST_EVENT", handler);
        gdk_game_manager.DispachEvent<int>("TEST_EVENT", 7);
        gdk_game_manager.RemoveEventListener<int>("TEST_EVENT", handler);
        gdk_game_manager.DispachEvent<int>("TEST_EVENT", 8);
        gdk_game_manager.DispachEvent("NOBODY_LISTENS");
        Assert.Equal(7, got);
    }

    [Fact]
    public void SetTimeOutRunsOnceAfterItsDelayUnlessItsObjectIsGone()
    {
        World.Fresh();
        int runs = 0, boundRuns = 0;
        GameObject bound = new GameObject("bound");
        gdk_runTime.setTimeOut(() => runs++, 1f);
        gdk_runTime.setTimeOut(() => boundRuns++, 1f, bound);
        Object.Destroy(bound);
        Engine.Run(0.9f);
        Assert.Equal(0, runs);
        Engine.Run(1f);
        Assert.Equal(1, runs);
        Assert.Equal(0, boundRuns);
    }
}
