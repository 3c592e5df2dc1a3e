using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Scripts.GDK;
using SimpleJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class ShopTests
{
    /// <summary>A new player's first start, with every GM function switch open.</summary>
    static void Boot()
    {
        SDKManager.FuncSwitchList = new JsonObject();
        World.Boot();
    }

    /// <summary>The same player's next start: the boot scene runs until the start scene shows.</summary>
    static void Restart()
    {
        World.Restart();
        SceneManager.LoadScene(0);
        // Two seconds let the boot scene hand over to the start scene.
        Engine.Run(2);
    }

    static void Click(GameObject go)
    {
        Engine.Click(go);
        Engine.Step();
    }

    /// <summary>Presses a button of the current scene and returns the shop it opened on the panel layer.</summary>
    static ShopPanel Open(string button)
    {
        Click(GameObject.Find(button));
        Transform layer = GameObject.Find("panelLayer").transform;
        // The newest child of the panel layer is the shop just opened. One more frame passes
        // before it is returned.
        ShopPanel shop = layer.GetChild(layer.childCount - 1).GetComponent<ShopPanel>();
        Engine.Step();
        return shop;
    }

    static void Close(ShopPanel shop)
    {
        Click(shop.transform.Find("CloseBtn").gameObject);
    }

    static GameObject In(Component root, string path)
    {
        return root.transform.Find(path).gameObject;
    }

    static string Text(Component root, string path)
    {
        return root.transform.Find(path).GetComponent<Text>().text;
    }

    /// <summary>The coin pack row of the shop with that many coins.</summary>
    static GameObject Pack(ShopPanel shop, int coins)
    {
        // Rows are matched by their "info" text. Single fails if no row, or more than one, shows
        // that coin count.
        return Enumerable.Range(0, shop.content.childCount).Select(i => shop.content.GetChild(i).gameObject).Single(r => Text(r.transform, "info") == coins.ToString());
    }

    static List<string> Logged()
    {
        Transform layer = GameObject.Find("logLayer").transform;
        // Each child of logLayer is one logged line.
        return Enumerable.Range(0, layer.childCount).Select(i => layer.GetChild(i).GetComponent<Text>().text).ToList();
    }

    static string Shown(string alert, string child)
    {
        // Shown alerts are clones, so their names carry the "(Clone)" suffix.
        return GameObject.Find("alertLayer").transform.Find(alert + "(Clone)/" + child).GetComponent<Text>().text;
    }

    static int Tools(int rewardType)
    {
        // Maps a reward type to its index in GameSceneModule.rewardTypes and returns that tool's
        // count. A missing ToolsData counts as 0.
        ToolsData tools = GDK.ModuleManger.Module<GameSceneModule>().getToolsNum(Array.IndexOf(GameSceneModule.rewardTypes, rewardType));
        return tools == null ? 0 : tools.num;
    }

    [Fact]
    public void TheShopOpensOnEachPageWithTheConfigsRowsAndItsTabsFollowTheToggles()
    {
        Boot();
        ShopPanel shop = Open("ShopBtn");
        Assert.True(shop.shopNode.activeSelf);
        Assert.False(shop.PackageNode.activeSelf);
        Assert.True(shop.shopToggle.isOn);
        // The four coin packs appear in config order.
        Assert.Equal(new[] { "500", "3000", "5000", "10000" }, Enumerable.Range(0, shop.content.childCount).Select(i => Text(shop.content.GetChild(i), "info")));
        Assert.Equal("$0.99", Text(Pack(shop, 500).transform, "btn/MoneyText"));
        Assert.Equal("$2.99", shop.noAdItem.MoneyText.text);
        Assert.Equal(new[] { "$2.99", "$4.99", "$9.99" }, shop.gifts.Select(g => g.MoneyText.text));

        // Each toggle activates its own node and turns the other toggle off.
        Click(shop.packageToggle.gameObject);
        Assert.True(shop.PackageNode.activeSelf);
        Assert.False(shop.shopNode.activeSelf);
        Assert.False(shop.shopToggle.isOn);
        Click(shop.shopToggle.gameObject);
        Assert.True(shop.shopNode.activeSelf);
        Assert.False(shop.packageToggle.isOn);
        Close(shop);

        // From the level select, PackageBtn opens the shop on the package page instead.
        Click(GameObject.Find("LevelsBtn"));
        shop = Open("PackageBtn");
        Assert.True(shop.PackageNode.activeSelf);
        Assert.False(shop.shopNode.activeSelf);
        Assert.True(shop.packageToggle.isOn);
        Assert.False(shop.shopToggle.isOn);
        Close(shop);
        CultureInfo culture = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE"); // a phone with a decimal comma reads the configs' dots
        try { shop = Open("ShopBtn"); }
        finally { CultureInfo.CurrentCulture = culture; }
        Assert.True(shop.shopNode.activeSelf);
        Assert.True(shop.shopToggle.isOn);
        // The +30% bonus of the 5000 pack must still show while the culture uses a decimal comma.
        Assert.Equal("+30%", Text(Pack(shop, 5000).transform, "addIcon02/Text"));
    }

    [Fact]
    public void AnUnpaidPurchaseGrantsNothingAndTellsThePlayer()
    {
        Boot();
        ShopPanel shop = Open("ShopBtn");
        // answerPaid is still false, so the coin pack, no-ads item, novice pack and first gift are
        // all declined.
        Click(In(Pack(shop, 10000).transform, "btn"));
        Click(In(shop.noAdItem, "btn"));
        Click(shop.packageToggle.gameObject);
        Click(In(shop.novicePackage, "btn"));
        Click(In(shop.gifts[0], "btn"));

        // Each of the four declined purchases logs the same line, and nothing is granted.
        Assert.Equal(4, Logged().Count(l => l == "取消购买"));
        Assert.Equal(0, GameData.coin);
        Assert.Equal(0, Tools(3));
        Assert.False(GameData.closeAD);
        Assert.False(GameData.buyNewerGift);
        Assert.Equal(0, GameObject.Find("alertLayer").transform.childCount);
        // The novice pack stays visible because it was never bought.
        Assert.True(shop.novicePackage.gameObject.activeSelf);
    }

    [Fact]
    public void APaidCoinPackGrantsAndShowsItsCoinsAndTheNoAdsPacksTurnTheAdsOff()
    {
        Boot();
        World.Platform.answerPaid = true;
        ShopPanel shop = Open("ShopBtn");
        Click(In(Pack(shop, 10000).transform, "btn"));
        Assert.Equal(10000, GameData.coin);
        Assert.Equal("10000", shop.coinText.text);
        Assert.Equal("x10000", Shown("RewardCoinAlert", "count0"));
        // The 10000 coin pack also turns the ads off.
        Assert.True(GameData.closeAD);
        Close(shop);
        shop = Open("ShopBtn");
        // Once bought, the 10000 row is no longer listed.
        Assert.Equal(new[] { "500", "3000", "5000" }, Enumerable.Range(0, shop.content.childCount).Select(i => Text(shop.content.GetChild(i), "info")));
        Assert.Equal("Purchased", shop.noAdItem.MoneyText.text);
        Assert.False(In(shop.noAdItem, "btn").GetComponent<Button>().interactable);

        // A fresh boot checks the no-ads item on its own: ads off, no coins granted.
        Boot();
        World.Platform.answerPaid = true;
        shop = Open("ShopBtn");
        Click(In(shop.noAdItem, "btn"));
        Assert.True(GameData.closeAD);
        Assert.Equal(0, GameData.coin);
        Assert.Equal("Purchased", shop.noAdItem.MoneyText.text);
        Assert.False(In(shop.noAdItem, "btn").GetComponent<Button>().interactable);
    }

    [Fact]
    public void PaidPackagesGrantAndShowTheirRewardsAndTheNoviceAndWeeklyPacksAreThenBought()
    {
        Boot();
        World.Platform.answerPaid = true;
        ShopPanel shop = Open("ShopBtn");
        Click(shop.packageToggle.gameObject);
        Assert.True(shop.novicePackage.gameObject.activeSelf);
        Assert.False(shop.limitPackage.gameObject.activeSelf);

        Click(In(shop.novicePackage, "btn"));
        Assert.True(GameData.buyNewerGift);
        Assert.Equal(1000, GameData.coin);
        Assert.Equal(2, Tools(3));
        Assert.Equal(2, Tools(4));
        // The novice pack grants 1000 coins and two each of reward types 3 and 4, and the alert
        // lists them in that order.
        Assert.Equal(new[] { "x1000", "x2", "x2" }, new[] { 0, 1, 2 }.Select(i => Shown("RewardsAlert", "count" + i)));
        Assert.False(shop.novicePackage.gameObject.activeSelf);
        // Buying the novice pack brings up the weekly pack in its place.
        Assert.True(shop.limitPackage.gameObject.activeSelf);
        Assert.Equal("$1.99", shop.limitPackage.MoneyText.text);

        Click(In(shop.limitPackage, "btn"));
        Assert.True(GameData.buyWeekGift);
        // The weekly pack adds 2000 coins, taking 1000 to 3000, plus three of reward type 5.
        Assert.Equal(3000, GameData.coin);
        Assert.Equal(3, Tools(5));
        Assert.Equal("next week", shop.limitPackage.MoneyText.text);
        Assert.True(shop.limitPackage.purchasedFlag.activeSelf);
        Assert.False(In(shop.limitPackage, "btn").GetComponent<Button>().interactable);

        Click(In(shop.gifts[2], "btn"));
        // The third gift adds 10000 coins, taking 3000 to 13000, plus ten of reward type 7.
        Assert.Equal(13000, GameData.coin);
        Assert.Equal(10, Tools(7));
    }

    [Fact]
    public void TheAdChestGrantsItsCoinsFiveTimesADay()
    {
        Boot();
        ShopPanel shop = Open("ShopBtn");
        GameObject chest = In(shop.adItem, "btn");
        // Six clicks: five grant 100 coins each for 500 in total, and the sixth is refused.
        for (int i = 0; i < 6; i++)
            Click(chest);
        Assert.Equal(500, GameData.coin);
        Assert.Equal(5, GameData.dayLookAd);
        Assert.Equal("next day", shop.adItem.MoneyText.text);
        Assert.False(chest.GetComponent<Button>().interactable);
        Assert.Equal(5, Logged().Count(l => l == "视频完成"));

        Close(shop);
        shop = Open("ShopBtn");
        // Reopening keeps the chest disabled, since dayLookAd is kept.
        Assert.False(In(shop.adItem, "btn").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheNovicePackShowsForThreeDaysFromTheFirstVisitThenTheWeeklyPackInstead()
    {
        Boot();
        ShopPanel shop = Open("ShopBtn");
        // newerEnter holds a serialized DateTime written on the first shop visit.
        DateTime first = SimpleJson.SimpleJson.DeserializeObject<DateTime>(GameData.newerEnter);
        Assert.True((DateTime.Now - first).TotalSeconds < 60);
        Assert.True(shop.novicePackage.gameObject.activeSelf);
        Close(shop);

        // Three days and 23 hours ago still shows the novice pack.
        GameData.newerEnter = SimpleJson.SimpleJson.SerializeObject((object)DateTime.Now.AddDays(-3).AddHours(-23));
        shop = Open("ShopBtn");
        Assert.True(shop.novicePackage.gameObject.activeSelf);
        Close(shop);

        // Four days ago hides it, shows the weekly pack, and sets buyNewerGift.
        GameData.newerEnter = SimpleJson.SimpleJson.SerializeObject((object)DateTime.Now.AddDays(-4));
        shop = Open("ShopBtn");
        Assert.False(shop.novicePackage.gameObject.activeSelf);
        Assert.True(shop.limitPackage.gameObject.activeSelf);
        Assert.True(GameData.buyNewerGift);
    }

    [Fact]
    public void ANewDayRestoresTheAdChestAndResetsTheWeeklyPackAsTheStartSceneSays()
    {
        Boot();
        int today = GameData.dayFirstLogin;
        GameData.dayLookAd = 5;
        GameData.buyWeekGift = true;
        // A restart on the same day keeps the day's chest count and the weekly purchase.
        Restart();
        Assert.Equal(5, GameData.dayLookAd);
        Assert.True(GameData.buyWeekGift);

        // dayFirstLogin is moved back eight days, in seconds.
        GameData.dayFirstLogin = today - 8 * 24 * 3600;
        Restart();
        Assert.Equal(0, GameData.dayLookAd);
        Assert.False(GameData.buyWeekGift);
        // The restart stores a new dayFirstLogin no earlier than the saved one.
        Assert.True(GameData.dayFirstLogin >= today);
        ShopPanel shop = Open("ShopBtn");
        Assert.True(In(shop.adItem, "btn").GetComponent<Button>().interactable);
    }

    [Fact]
    public void TheGmSwitchesShopadAndShopnoadHideTheAdChestAndTheNoAdsItem()
    {
        Boot();
        try
        {
            // functionClose is a nested JSON string; "0" for shopad and shopnoad hides those two
            // items, while all four coin packs stay. FuncSwitchList is reset in finally so later
            // tests see every switch open.
            SDKManager.GetGMDataCallBack((JsonObject)SimpleJson.SimpleJson.DeserializeObject("{\"functionClose\":\"{\\\"shopad\\\":\\\"0\\\",\\\"shopnoad\\\":\\\"0\\\"}\"}"));
            ShopPanel shop = Open("ShopBtn");
            Assert.False(shop.adItem.gameObject.activeSelf);
            Assert.False(shop.noAdItem.gameObject.activeSelf);
            Assert.Equal(4, shop.content.childCount);
        }
        finally
        {
            SDKManager.FuncSwitchList = new JsonObject();
        }
    }

    [Fact]
    public void CloseADAlertOpensTheShopAsAnAlertWhoseClosingRunsTheAlertsCallback()
    {
        Boot();
        int closed = 0;
        // OnData hands the alert a callback that counts closes.
        gdk_game_manager.showAlert(AlertID.CLOSE_AD_ALERT, node => node.GetComponent<CloseADAlert>().OnData(() => closed++));
        Engine.Step();
        Transform alerts = GameObject.Find("alertLayer").transform;
        Click(alerts.Find("CloseADAlert(Clone)/ShopBtn").gameObject);
        // The shop opens as the last child of the alert layer, and the CloseADAlert itself is
        // removed.
        ShopPanel shop = alerts.GetChild(alerts.childCount - 1).GetComponent<ShopPanel>();
        Engine.Step();
        Assert.Null(alerts.Find("CloseADAlert(Clone)"));
        Assert.True(shop.shopNode.activeSelf);
        // The callback has not run yet; it runs only when the shop closes.
        Assert.Equal(0, closed);

        Close(shop);
        Assert.Equal(0, alerts.childCount);
        Assert.Equal(1, closed);

        gdk_game_manager.showAlert(AlertID.CLOSE_AD_ALERT, node => node.GetComponent<CloseADAlert>().OnData(() => closed++));
        Engine.Step();
        Click(alerts.Find("CloseADAlert(Clone)/CloseBtn").gameObject);
        Assert.Equal(0, alerts.childCount);
        // CloseBtn closes the alert directly and runs the callback once.
        Assert.Equal(2, closed);

        // Given no callback, its shop still closes.
        gdk_game_manager.showAlert(AlertID.CLOSE_AD_ALERT, node => { });
        Engine.Step();
        Click(alerts.Find("CloseADAlert(Clone)/ShopBtn").gameObject);
        Close(alerts.GetChild(alerts.childCount - 1).GetComponent<ShopPanel>());
        Assert.Equal(0, alerts.childCount);
    }
}
