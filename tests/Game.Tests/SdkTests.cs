using System;
using System.IO;
using FrameWork.Scripts.Module;
using SDK.Scripts.App;
using UnityStandIn;
using Xunit;

public class SdkTests
{
    static PhonePlatform platform;

    /// <summary>Hands in the platform stand-in and a switch server serving the given JSON, then runs SDKManager.Init.</summary>
    static bool InitWithSwitches(string json)
    {
        World.Fresh();
        platform = new PhonePlatform();
        GameSDK.GamePlat.plat = platform;
        string file = Path.GetTempFileName();
        File.WriteAllText(file, json);
        GmSwitchServer gm = new GmSwitchServer();
        SDKManager.GmPath = gm.Start(file);
        bool done = false;
        SDKManager.Init(() => done = true);
        for (int i = 0; i < 300 && !done; i++)
        {
            Engine.Step();
            System.Threading.Thread.Sleep(5);
        }
        gm.Stop();
        return done;
    }

    [Fact]
    public void InitLogsInThenReadsTheSwitchesThatTheGameAsksFor()
    {
        Assert.True(InitWithSwitches("{\"AdSwitch\":\"2,50,0.3\",\"functionClose\":\"{\\\"shopad\\\":\\\"0\\\"}\","
            + "\"checkHandle\":\"{\\\"startLevel\\\":5}\",\"videoSwitch\":1}"));
        Assert.True(GameManager.IsOpenAd());
        Assert.False(GameManager.getFuncOpen("shopad"));
        Assert.True(GameManager.getFuncOpen("shopnoad"));
        Assert.Equal(5, GameManager.getStartLevel());
        Assert.Equal(10, GameManager.getAllStartLevel());
        AdSwitchModel ad = Assert.Single(SDKManager.AdSwitchList);
        Assert.Equal(50, ad.end);

        int userId = 0;
        GameSDK.ModuleMgr.Module<GFW_Login>().Login(false, (ret, user) => userId = user.userId);
        Engine.Step();
        Assert.NotEqual(0, userId);
    }

    [Fact]
    public void APurchaseIsRefusedUnlessThePlatformAnswersPaid()
    {
        InitWithSwitches("{}");
        bool? paid = null;
        SDKManager.ClickPay(950, 1, "coins", "pack", 0.99f, ok => paid = ok);
        Engine.Step();
        Assert.False(paid);

        platform.answerPaid = true;
        SDKManager.ClickPay(950, 1, "coins", "pack", 0.99f, ok => paid = ok);
        Engine.Step();
        Assert.True(paid);
    }
}
