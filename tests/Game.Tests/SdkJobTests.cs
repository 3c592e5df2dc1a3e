using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using ASCBasemanote;
using GDK;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

public class SdkJobTests
{
    /// <summary>
    /// The server from the most recent Boot. Every Boot replaces it, and tests read its requests
    /// list after Boot has stopped it.
    /// </summary>
    static GmSwitchServer gm;

    /// <summary>
    /// A new process's start: hands in a new platform stand-in and a switch server serving json (null: a server whose switch
    /// file is missing; serve false: no server at all), boots, and waits until the switch answer is in.
    /// </summary>
    static void Boot(string json, bool serve = true)
    {
        // Each boot gets its own temp file, so repeated boots never share a switch file.
        string file = Path.Combine(Path.GetTempPath(), "switches-" + Guid.NewGuid().ToString("N") + ".json");
        // With json null the file is never written, so the server answers for a missing switch
        // file.
        if (json != null)
            File.WriteAllText(file, json);
        gm = new GmSwitchServer();
        SDKManager.GmPath = gm.Start(file);
        // Stopping right after start leaves SDKManager.GmPath pointing at a server that no longer
        // answers.
        if (!serve)
            gm.Stop();
        // The switch fields as a new process has them.
        SDKManager.AdSwitchList = new List<AdSwitchModel>();
        SDKManager.FuncSwitchList = new JsonObject();
        SDKManager.AdInfoSwitch = new JsonObject();
        SDKManager.videoSwitch = 0;
        World.Boot();
        // An answer fills AdSwitchList; without one, wait a moment past the request.
        DateTime until = DateTime.Now.AddSeconds(5);
        bool asked = false;
        while (DateTime.Now < until && SDKManager.AdSwitchList.Count == 0)
        {
            // With null json, the deadline drops to 0.3 s once the request has been seen, or at
            // once when no server runs. This gives the fallback a moment to land without waiting
            // the full five seconds.
            if (json == null && !asked && (gm.requests.Count > 0 || !serve))
            {
                asked = true;
                until = DateTime.Now.AddSeconds(0.3);
            }
            // Step runs queued engine work such as callbacks; the short sleep gives the server
            // time to respond.
            Engine.Step();
            System.Threading.Thread.Sleep(5);
        }
        // A serving server stays up until the answer is in. With serve false it was already
        // stopped above.
        if (serve)
            gm.Stop();
    }

    /// <summary>The requests the game sent the platform with this action id, as JSON.</summary>
    static List<JsonObject> Asked(int action)
    {
        // Each recorded action is the id, a space, then JSON. Including the space in the prefix
        // keeps id 13 from matching "135 {...}". For a match, the text after the first space is
        // parsed.
        return World.Platform.actions.Where(a => a.StartsWith(action + " "))
            .Select(a => (JsonObject)SimpleJson.SimpleJson.DeserializeObject(a.Substring(a.IndexOf(' ') + 1))).ToList();
    }

    /// <summary>The reported events without the device, time and user fields: "id|values".</summary>
    static List<string> Reports()
    {
        // Fields are '|'-separated. The first four, which the first test reads as tag, platform,
        // login time and user id, are dropped.
        return World.Platform.events.Select(e => string.Join("|", e.Split('|').Skip(4))).ToList();
    }

    static void Click(string name)
    {
        Engine.Click(GameObject.Find(name));
        // Half a second lets the click's scene or panel changes settle before the next lookup.
        Engine.Run(0.5f);
    }

    /// <summary>Sets the GM "checkHandle" values the ad pacing reads, as the switch answer does.</summary>
    static void Pacing(string checkHandle)
    {
        // videoSwitch 1 mirrors an answer of {"videoSwitch":1}, which the first test shows turns
        // IsOpenAd on.
        SDKManager.videoSwitch = 1;
        // checkHandle arrives as a JSON string, so it is parsed into the object the pacing reads.
        SDKManager.AdInfoSwitch = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(checkHandle);
    }

    [Fact]
    public void TheBootLogsInAsksTheSwitchServerWithThePlatformsParametersAndReportsAsThatUser()
    {
        Boot("{\"videoSwitch\":1}");
        // Assert.Single also checks that boot sent exactly one switch request, carrying the game,
        // platform and channel parameters.
        Assert.Equal("/?gameId=35073&platId=100007&channel=google.YOUR_CHANNEL_ID", Assert.Single(gm.requests));
        Assert.True(GameManager.IsOpenAd());

        Click("StartBtn");
        // The first event after StartBtn carries the login's fields, so reports go out as the
        // logged-in user.
        string[] first = World.Platform.events[0].Split('|');
        Assert.Equal("H5GC", first[0]);
        Assert.Equal("android", first[1]);
        Assert.True(long.Parse(first[2]) > 0);   // the login's "time"
        Assert.Equal("10001", first[3]);         // the login's "userId"
    }

    [Fact]
    public void AMissingOrFailingSwitchServerGivesTheDefaultsAndTheAdsOff()
    {
        foreach (bool serve in new[] { true, false })
        {
            // serve true means the server answers without a switch file; false means nothing
            // answers. Both must give the same defaults.
            Boot(null, serve);
            AdSwitchModel ad = Assert.Single(SDKManager.AdSwitchList);
            Assert.Equal((1, 9999, 0.5f), (ad.start, ad.end, ad.odds));
            Assert.False(GameManager.IsOpenAd());
            Assert.Equal(3, GameManager.getStartLevel());
            Assert.True(GameManager.getFuncOpen("yulanad"));

            bool ok = false;
            // With ads off, PlayAD calls the success callback at once, and no action 135 reaches
            // the platform.
            new AdvansBoxMoudle().PlayAD(Advans.YULANADDBALL, "4", () => ok = true, null);
            Assert.True(ok);
            Assert.Empty(Asked(135));
        }

        // A device whose locale writes a decimal comma reads the default odds as they are written.
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        // The culture is restored in finally even if Boot throws, so later tests run with the
        // original culture.
        try { Boot("{}"); }
        finally { CultureInfo.CurrentCulture = culture; }
        AdSwitchModel odds = Assert.Single(SDKManager.AdSwitchList);
        Assert.Equal((1, 9999, 0.5f), (odds.start, odds.end, odds.odds));
        Assert.False(GameManager.IsOpenAd());

        // Init without a callback while the switch server is down: the defaults come in again, with no error.
        SDKManager.AdSwitchList = new List<AdSwitchModel>();
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        // Console output is captured so any "[exception]" line would show; the writer is restored
        // in finally.
        Console.SetOut(output);
        try
        {
            SDKManager.Init();
            // Up to 100 frames of 20 ms, about two seconds, for the fallback to arrive.
            for (int i = 0; i < 100 && SDKManager.AdSwitchList.Count == 0; i++)
            {
                Engine.Step();
                System.Threading.Thread.Sleep(20);
            }
        }
        finally { Console.SetOut(console); }
        Assert.Single(SDKManager.AdSwitchList);
        Assert.DoesNotContain("[exception]", output.ToString());
    }

    [Fact]
    public void TheSignInterstitialPlaysOnceTheLevelEntriesAllowIt()
    {
        // The nested checkHandle string sets startLevel 1, jiange1 1 and jiangeTime 0, so the sign
        // interstitial is not held back by level or entry count.
        Boot("{\"videoSwitch\":1,\"checkHandle\":\"{\\\"startLevel\\\":1,\\\"jiange1\\\":1,\\\"jiangeTime\\\":0}\"}");
        Click("StartBtn");
        // The game is entered through StartBtn and then left for the start scene before DailyBtn
        // is pressed.
        SceneManager.LoadScene(SceneID.START);
        Engine.Run(0.5f);
        Click("DailyBtn");
        Engine.Run(1);

        // Exactly one action 135 and one action 136 went out, both for the same placement.
        Assert.Equal(300020, Convert.ToInt32(Assert.Single(Asked(135))["placementId"]));
        Assert.Equal(300020, Convert.ToInt32(Assert.Single(Asked(136))["placementId"]));
    }

    [Fact]
    public void InterstitialsWaitForTheStartLevelAndEveryNthEntryWhileRewardedIdsGoThrough()
    {
        Boot("{}");
        // startLevel 3 holds interstitials below level 3. From allStartLevel 10 on, jiange2
        // replaces jiange1. jiangeTime -1 lets plays follow each other without a time gap, as the
        // next test also relies on.
        Pacing("{\"startLevel\":3,\"allStartLevel\":10,\"jiange1\":3,\"jiange2\":2,\"jiangeTime\":-1}");
        GameData.closeAD = false;
        AdvansBoxMoudle ads = new AdvansBoxMoudle();
        List<string> played = new List<string>();
        int oks = 0;
        // Each play sets the level, asks for the ad, and steps two frames so its result is back
        // before the next call.
        Action<string, int> play = (id, level) =>
        {
            GameData.selectIndex = level;
            ads.PlayAD(id, "2", () => oks++, null);
            Engine.Step();
            Engine.Step();
        };

        play(Advans.XPSIGN, 3);                 // entry count 0
        play(Advans.YULANADDBALL, 1);           // rewarded: no pacing
        // OnEnterGame counts the level entries that jiange1 and jiange2 are measured against.
        ads.OnEnterGame();
        ads.OnEnterGame();
        ads.OnEnterGame();
        play(Advans.XPSIGN, 2);                 // below the start level
        play(Advans.XPSIGN, 3);                 // 3rd entry: plays
        play(Advans.XPSIGN, 10);                // from allStartLevel on every 2nd: 3 is not
        ads.OnEnterGame();
        play(Advans.XPGGNEXT, 10);              // 4th entry: plays
        GameData.closeAD = true;
        play(Advans.XPGGNEXT, 10);              // no-ads bought
        play(Advans.FUHUOGAME, 1);              // rewarded even then
        GameData.closeAD = false;

        // Only four calls reached the platform, in call order: the two rewarded ones and the two
        // interstitials the pacing allowed.
        Assert.Equal(new[] { 300011, 300020, 300021, 300012 }, Asked(135).Select(a => Convert.ToInt32(a["placementId"])));
        Assert.Equal(8, oks);                   // 4 skipped at once, 4 played and shown
    }

    [Fact]
    public void InterstitialsKeepTheirTimeGapAndTheThirdOfATypeInARowIsSwapped()
    {
        Boot("{}");
        // jiangeTime 10 drops a second interstitial asked for within ten seconds of the last one.
        Pacing("{\"startLevel\":1,\"jiange1\":1,\"jiangeTime\":10}");
        GameData.closeAD = false;
        GameData.selectIndex = 1;
        AdvansBoxMoudle ads = new AdvansBoxMoudle();
        ads.OnEnterGame();
        ads.PlayAD(Advans.XPSIGN, "2", null, null);
        ads.PlayAD(Advans.XPSIGN, "2", null, null);  // within 10 s
        Assert.Single(Asked(135));

        // With the gap off, four more plays follow the first. The third of type "2" in a row is
        // sent as "8", and counting starts again, so the fourth and fifth are "2".
        Pacing("{\"startLevel\":1,\"jiange1\":1,\"jiangeTime\":-1}");
        for (int i = 0; i < 4; i++)
            ads.PlayAD(Advans.XPSIGN, "2", null, null);
        Assert.Equal(new[] { "2", "2", "8", "2", "2" }, Asked(135).Select(a => a["appAdTypes"].ToString()));
    }

    [Fact]
    public void AnAdsResultComesBackToItsCaller()
    {
        Boot("{}");
        Pacing("{}");
        AdvansBoxMoudle ads = new AdvansBoxMoudle();
        foreach (int ret in new[] { 1, 2, 0 })
        {
            // The assertion below treats 1 as success and both 2 and 0 as failure.
            World.Platform.adResult = ret;
            string result = null;
            ads.PlayAD(Advans.SHOPPLAY, "4", () => result = "done", () => result = "failed");
            // Up to ten frames for the platform result to reach the callback.
            for (int i = 0; i < 10 && result == null; i++)
                Engine.Step();
            Assert.Equal(ret == 1 ? "done" : "failed", result);
        }
    }

    [Fact]
    public void ALevelsStartAsksForTheBannerWithItsRect()
    {
        Boot("{\"videoSwitch\":1}");
        Click("StartBtn");
        Click("btnNormal");

        JsonObject create = Assert.Single(Asked(135));
        Assert.Equal(300030, Convert.ToInt32(create["placementId"]));
        Assert.Equal("1", create["appAdTypes"].ToString());
        JsonObject extra = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(create["extraInfo"].ToString());
        JsonObject rect = (JsonObject)extra["rect"];
        // The 320x50 banner is centred in the 720-wide design: (720 - 320) / 2 = 200.
        Assert.Equal(new[] { 200, 0, 320, 50 }, new[] { "x", "y", "width", "height" }.Select(k => Convert.ToInt32(rect[k])));
        Assert.Equal(720, Convert.ToInt32(extra["realWidth"]));
        Assert.Equal(1280, Convert.ToInt32(extra["designHeight"]));
        Assert.Equal(300030, Convert.ToInt32(Assert.Single(Asked(136))["placementId"]));
    }

    [Fact]
    public void TheBannerBeforeTheScreenIsReadIsTwiceTheSizeAtMinusHalfItsWidthAndNoAdsBoughtHidesIt()
    {
        Boot("{}");
        Pacing("{}");
        // With no-ads bought, PlayBanner sends nothing to the platform.
        GameData.closeAD = true;
        new AdvansBoxMoudle().PlayBanner();
        Assert.Empty(Asked(135));

        GameData.closeAD = false;
        new AdvansBoxMoudle().PlayBanner();
        JsonObject extra = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(Assert.Single(Asked(135))["extraInfo"].ToString());
        JsonObject rect = (JsonObject)extra["rect"];
        // Here the rect is 640x100, twice 320x50, with x at -320, minus half of 640.
        Assert.Equal(new[] { -320, 640, 100 }, new[] { "x", "width", "height" }.Select(k => Convert.ToInt32(rect[k])));
    }

    [Fact]
    public void OnAndroidTheAdSdkStartsAndASecondBackPressWithinTwoSecondsQuits()
    {
        // Calls are cleared before Boot, so the Init found below is the one made during this boot.
        ASCSDKInterface.Instance.calls.Clear();
        Boot("{}");
        Assert.Contains("Init", ASCSDKInterface.Instance.calls);

        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            // The second press comes three seconds after the first, past the two-second window, so
            // it does not quit. The third comes one second after the second and does.
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Engine.Run(3);
            Engine.PressKey(KeyCode.Escape);
            Engine.Step();
            Engine.Run(1);
            Assert.DoesNotContain("[app] Quit", output.ToString());
            Engine.PressKey(KeyCode.Escape);
            Engine.Run(0.1f);
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("[app] Quit", output.ToString());
    }

    [Fact]
    public void WhenTheAdSdkHasItsOwnExitTheBackKeyGoesThere()
    {
        Boot("{}");
        ASCSDKInterface.Instance.calls.Clear();
        // supportExit routes Escape to SDKExit. It is reset in finally so later tests keep the
        // default quit path.
        ASCSDKInterface.Instance.supportExit = true;
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            for (int i = 0; i < 2; i++)
            {
                Engine.PressKey(KeyCode.Escape);
                Engine.Run(0.1f);
            }
        }
        finally
        {
            Console.SetOut(console);
            ASCSDKInterface.Instance.supportExit = false;
        }
        // Each of the two presses calls SDKExit once, and neither quits the app.
        Assert.Equal(new[] { "SDKExit", "SDKExit" }, ASCSDKInterface.Instance.calls);
        Assert.DoesNotContain("[app] Quit", output.ToString());
    }
}
