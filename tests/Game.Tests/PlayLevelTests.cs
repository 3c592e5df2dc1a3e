using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

/// <summary>Starting and playing a level as a player does, from the main menu.</summary>
static class Play
{
    /// <summary>Boots a new player with these coins and tools, unlocks up to the level, presses Play on the main menu and then the preview's button.</summary>
    public static void StartLevel(int level = 1, string previewButton = "btnNormal", int coins = 0, string tools = "")
    {
        World.Boot();
        GameData.index = level;
        GameData.coin = coins;
        GameData.tools = tools;
        Engine.Click(GameObject.Find("StartBtn"));
        Engine.Run(0.5f);
        Engine.Click(GameObject.Find(previewButton));
        Engine.Run(0.5f);
    }

    /// <summary>Drags over a touch cell and lets go, then lets the volley play out.</summary>
    public static void Shoot(string cell, float seconds = 10)
    {
        GameObject go = GameObject.Find(cell);
        Engine.PointerDown(go);
        Engine.Step();
        Engine.PointerUp(go);
        Engine.Run(seconds);
    }

    /// <summary>Touches a cell, drags to a world point (the aim follows the pointer) and lets go there.</summary>
    public static void ShootAt(Vector2 world, float seconds = 10)
    {
        GameObject go = GameObject.Find("Point5");
        Engine.PointerDown(go);
        Engine.MouseMove(new Vector3(world.x + Screen.width / 2, world.y + Screen.height / 2, 0));
        Engine.Step();
        Engine.PointerUp(go);
        Engine.Run(seconds);
    }

    public static List<itemMake> Bricks()
    {
        return GameObject.Find("EnemyBox").GetComponentsInChildren<itemMake>().ToList();
    }

    public static List<GameObject> Balls()
    {
        return GameObject.Find("BallBox").GetComponent<BallBox>().allBalls;
    }

    public static T Panel<T>() where T : Component
    {
        return GameObject.Find("panelLayer").GetComponentsInChildren<T>().FirstOrDefault();
    }

    public static string Text(string path)
    {
        return GameObject.Find("Canvas").transform.Find(path).GetComponent<Text>().text;
    }

    /// <summary>The platform's event reports of one custom event id (20001 pass, 20002 fail, 20005 first pass...).</summary>
    public static List<string> Reports(string id)
    {
        return World.Platform.events.Where(e => e.Contains("|" + id + "|")).ToList();
    }
}

public class PlayLevelTests
{
    static GameObject Find(string name) { return GameObject.Find(name); }

    static int[] Nums() { return Play.Bricks().Select(b => b.num).ToArray(); }

    [Fact]
    public void LevelOnePreviewsItsBlocksAndPlayStartsItWithFiftyBalls()
    {
        World.Boot();
        Engine.Click(Find("StartBtn"));
        Engine.Run(0.5f);
        Assert.Equal("关卡: 1", Play.Text("YuLanPanel/title"));
        Assert.Equal(7, Find("YuLanPanel").transform.Find("content").childCount);

        // Hidden and shown again for level 150, then for level 1: only level 1's cells, and 50 balls below.
        YuLanPanel panel = Find("YuLanPanel").GetComponent<YuLanPanel>();
        foreach (int level in new[] { 150, 1 })
        {
            panel.onHideEvent();
            GameData.selectIndex = level;
            panel.onShowEvent();
        }
        Assert.Equal(7, panel.content.childCount);

        Engine.Click(Find("btnNormal"));
        Engine.Run(0.5f);
        Assert.Null(Find("YuLanPanel"));
        Assert.Equal(new[] { 1, 1, 2, 3, 2, 1, 1 }, Nums());
        Assert.Equal(50, Play.Balls().Count);
        Assert.Equal("x50", Play.Text("BallNumBox"));
        Assert.NotNull(Find("MenuBox"));
    }

    [Fact]
    public void TheLastLevelStartsWithSixtyBallsAndItsWinOffersNoNextLevel()
    {
        Play.StartLevel(150);
        Assert.Equal(60, Play.Balls().Count);
        int before = Nums().Sum();
        for (int i = 0; i < 9 && Play.Panel<GamePassPanel>() == null; i++)
        {
            Play.ShootAt(Play.Bricks().OrderBy(b => b.transform.position.y).First().transform.position);
            Assert.True(Nums().Sum() < before);
        }
        Assert.NotNull(Play.Panel<GamePassPanel>());
        Assert.Null(Find("NextBtn"));

        // Every level is passed (index 151): back at the menu, Play opens the last level again.
        Engine.Click(Find("BackBtn"));
        Engine.Run(2);
        Engine.Click(Find("StartBtn"));
        Engine.Run(0.5f);
        Assert.Equal("关卡: 150", Play.Text("YuLanPanel/title"));
        Engine.Click(Find("btnNormal"));
        Engine.Run(0.5f);
        Assert.Equal(60, Play.Balls().Count);
    }

    [Fact]
    public void TheVideoStartGivesThreeMoreBalls()
    {
        Play.StartLevel(1, "btnAd");
        Assert.Equal(53, Play.Balls().Count);
        Assert.Equal("x53", Play.Text("BallNumBox"));
    }

    [Fact]
    public void AVolleyWearsTheBricksDownBreaksOneAndTheNextTurnShiftsTheGrid()
    {
        Play.StartLevel();
        Play.Shoot("Point2");

        // Straight up: every ball hits the middle brick (3) until it breaks, then flies past.
        Assert.Equal(new[] { 1, 1, 2, 2, 1, 1 }, Nums());
        Assert.All(Play.Bricks(), b => Assert.Equal(192 - 64, b.transform.localPosition.y));
        Assert.All(Play.Balls(), b => Assert.Equal(BallState.Ready, b.GetComponent<BallMove>().state));
        Assert.All(Play.Balls(), b => Assert.Equal(-500, b.transform.position.y, 0.01f));
        Assert.NotNull(Find("MenuBox"));
        Assert.Null(Find("DownBox"));
    }

    [Fact]
    public void TheRecallShowsOnceEveryBallHasLeftAndCallsThemAllBack()
    {
        Play.StartLevel();
        Play.Shoot("Point1", 0);
        for (int i = 0; i < 600 && Find("DownBox") == null; i++)
        {
            Assert.Null(Find("MenuBox"));
            Engine.Step();
        }
        Assert.DoesNotContain(Play.Balls(), b => b.GetComponent<BallMove>().state == BallState.Ready);

        // The tap comes while a ball is coming down just above the muzzle line, far to its side: sent at the
        // muzzle, it crosses the line only there and must still be caught below it.
        Vector2 muzzle = GDK.ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
        System.Func<GameObject, bool> low = b => b.GetComponent<Rigidbody2D>().velocity.y < 0
            && b.transform.position.y < -488 && System.Math.Abs(b.transform.position.x - muzzle.x) > 100;
        for (int i = 0; i < 600 && !Play.Balls().Any(low); i++)
            Engine.Step();
        Assert.Contains(Play.Balls(), b => low(b));
        Engine.Click(Find("downBtn"));
        Assert.DoesNotContain(Play.Balls(), b => b.GetComponent<BallMove>().state == BallState.Battle);
        Engine.Run(2);

        Assert.NotNull(Find("MenuBox"));
        Assert.Null(Find("DownBox"));
        Assert.All(Play.Balls(), b => Assert.Equal(BallState.Ready, b.GetComponent<BallMove>().state));
        Assert.All(Play.Balls(), b => Assert.Equal(-500, b.transform.position.y, 0.01f));
    }

    [Fact]
    public void ABallTouchingThePlusOneAddsABallNextTurnAndTouchedPickupsGo()
    {
        Play.StartLevel(2);
        int pooled = EnemyPool.GetInstance().GetObjCount("Prefabs/Type2/type_2_0");
        Play.ShootAt(new Vector2(-128, 64));
        Assert.Equal(51, Play.Balls().Count);
        Assert.Equal("x50+1", Play.Text("BallNumBox"));
        Assert.Null(Find("Prefabs/Type2/type_2_0"));
        Assert.Equal(pooled, EnemyPool.GetInstance().GetObjCount("Prefabs/Type2/type_2_0"));

        pooled = EnemyPool.GetInstance().GetObjCount("Prefabs/Type2/type_2_1");
        Play.ShootAt(new Vector2(128, 0));
        Assert.Null(Find("Prefabs/Type2/type_2_1"));
        Assert.Equal(pooled, EnemyPool.GetInstance().GetObjCount("Prefabs/Type2/type_2_1"));
    }

    static Animator[] Lines(GameObject laser)
    {
        return Enumerable.Range(0, laser.transform.childCount).Select(i => laser.transform.GetChild(i).GetComponent<Animator>()).Where(a => a != null).ToArray();
    }

    [Fact]
    public void ALaserShowsItsLineUntilTheClipHasPlayedAndReusesIdleLines()
    {
        // Level 16 has a row laser, level 36 a column laser, each in the middle: the balls cross it going up and
        // coming down.
        foreach ((int level, string name) in new[] { (16, "Prefabs/Type2/type_2_3"), (36, "Prefabs/Type2/type_2_2") })
        {
            Play.StartLevel(level);
            GameObject laser = Find(name);
            Play.ShootAt(laser.transform.position, 0);
            Animator line = null;
            int playing = 0;
            for (int i = 0; i < 600; i++)
            {
                Engine.Step();
                line = line ?? laser.GetComponentsInChildren<Animator>().FirstOrDefault();
                playing = System.Math.Max(playing, Lines(laser).Count(a => a.gameObject.activeSelf));
            }
            Assert.NotNull(line);
            Assert.False(line.gameObject.activeSelf);

            // A hit plays an idle line if there is one, so no more lines are made than ever play at once, and
            // each finished line is listed as idle once.
            Component owner = level == 16 ? laser.GetComponent<SheXianH>() : laser.GetComponent<SheXianV>();
            List<Animator> idle = (List<Animator>)owner.GetType().GetField("lineItems", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
            Assert.Equal(new[] { playing, playing, playing }, new[] { Lines(laser).Length, idle.Count, idle.Distinct().Count() });
        }
    }

    [Fact]
    public void EachToolDoesItsJobForAHundredCoins()
    {
        Play.StartLevel(6, coins: 500);
        // Row A (500 each, at the bottom) hides row B (999 each).
        Engine.Click(Find("Quake"));
        Engine.Step();
        Assert.Equal(Enumerable.Repeat(999 - 334, 11).Concat(Enumerable.Repeat(500 - 167, 11)), Nums());

        Engine.Click(Find("HCast"));
        Engine.Step();
        Assert.Equal(Enumerable.Repeat(999 - 334, 11), Nums());

        Engine.Click(Find("AddTenBalls"));
        Engine.Click(Find("Effect2"));
        Engine.Click(Find("FiveTeiKuan"));
        Engine.Step();
        Assert.Equal(60, Play.Balls().Count);
        Assert.Equal("x50+10", Play.Text("BallNumBox"));
        Assert.Equal(5, Find("BottomIronBox").transform.childCount);
        Assert.False(Find("Effect2").GetComponent<Button>().enabled);
        Assert.False(Find("FiveTeiKuan").GetComponent<Button>().enabled);
        Assert.Equal(0, GameData.coin);
        Assert.Equal("0", Play.Text("DiamonBox"));
        Assert.Equal(5, Play.Reports("20004").Count);

        // Straight up, every one of the 60 balls hits the middle brick once, for two.
        Play.Shoot("Point2");
        Assert.Equal(665 - 120, Play.Bricks().Single(b => b.transform.localPosition.x == 0).num);
        Assert.Equal(0, Find("BottomIronBox").transform.childCount);
    }

    [Fact]
    public void ASecondQuakeBreaksEveryBrickItReachesAndWinsTheLevel()
    {
        Play.StartLevel(tools: "[2,0,0,0,0]");
        Engine.Click(Find("Quake"));
        Engine.Step();
        Assert.Equal(new[] { 1, 1, 1 }, Nums());
        Engine.Click(Find("Quake"));
        Engine.Run(1);
        Assert.Empty(Play.Bricks());
        Assert.NotNull(Play.Panel<GamePassPanel>());

        // Two fingers on Quake in one frame: the bricks the first one breaks are not hit, bombed or scored again.
        Play.StartLevel(tools: "[2,0,0,0,0]");
        int scored = 0;
        Callback onScore = () => scored++;
        gdk_game_manager.AddEventListener(EventID.GAME_SCORE_ADD, onScore);
        Engine.Click(Find("Quake"));
        Engine.Click(Find("Quake"));
        Engine.Run(1);
        gdk_game_manager.RemoveEventListener(EventID.GAME_SCORE_ADD, onScore);
        Assert.Equal(7, scored);
        Assert.NotNull(Play.Panel<GamePassPanel>());
    }

    [Fact]
    public void AToolComesFromTheStockThenFromCoinsThenFromAVideo()
    {
        Play.StartLevel(6, coins: 100, tools: "[1,0,0,0,0]");
        GameObject quake = Find("Quake");
        Assert.Equal("x1", Play.Text("MenuBox/Quake/num"));

        Engine.Click(quake);
        Assert.Equal("[0,0,0,0,0]", GameData.tools);
        Assert.Equal(100, GameData.coin);
        Assert.Equal("", Play.Text("MenuBox/Quake/num"));

        Engine.Click(quake);
        Assert.Equal(0, GameData.coin);
        Assert.Null(Find("VideoConfirmPanel"));

        int before = Nums().Sum();
        Engine.Click(quake);
        Assert.NotNull(Find("VideoConfirmPanel"));
        Assert.Equal(before, Nums().Sum());
        Engine.Click(Find("Watch"));
        Engine.Step();
        Assert.Null(Find("VideoConfirmPanel"));
        Assert.Equal("[1,0,0,0,0]", GameData.tools);
        Assert.Equal("x1", Play.Text("MenuBox/Quake/num"));

        Engine.Click(quake);
        Assert.Null(Find("VideoConfirmPanel"));
        Assert.Equal("[0,0,0,0,0]", GameData.tools);
        Assert.True(Nums().Sum() < before);
    }

    [Fact]
    public void WinningSavesTheStarsUnlocksTheNextLevelAndTheLevelSelectShowsThem()
    {
        Play.StartLevel(1, coins: 100);
        Engine.Click(Find("HCast"));
        Engine.Run(1);

        GamePassPanel pass = Play.Panel<GamePassPanel>();
        Assert.NotNull(pass);
        Assert.All(pass.stars, s => Assert.Equal("star_full", s.sprite.name));
        Assert.Equal(3, GDK.ModuleManger.Module<LevelSceneModule>().GetLevelStars(1));
        Assert.Equal(2, GameData.index);
        Assert.Equal(3, GameData.stars);
        Assert.Equal("3", Play.Text("StarBox"));
        Assert.EndsWith("|1,3", Assert.Single(Play.Reports("20005")));

        // Started from the main menu, back goes there.
        Engine.Click(Find("BackBtn"));
        Engine.Run(2);
        Engine.Click(Find("LevelsBtn"));
        Engine.Step();
        LevelItem[] items = Find("Content").GetComponentsInChildren<LevelItem>();
        Assert.All(items[0].stars, s => Assert.Equal("star_full", s.sprite.name));
        Assert.False(items[1].lockicon.gameObject.activeSelf);
        Assert.True(items[2].lockicon.gameObject.activeSelf);
        Assert.Equal("3", Find("StarsText").GetComponent<Text>().text);
    }

    [Fact]
    public void PassingALevelAgainIsReportedAsAPassAndNextPlaysTheLevelAfterIt()
    {
        Play.StartLevel(1, coins: 200);
        int pooled = EnemyPool.GetInstance().GetObjCount("Prefabs/Type1/type_1_0");
        Engine.Click(Find("HCast"));
        Engine.Run(1);
        // The broken bricks are destroyed, not pooled.
        Assert.Equal(pooled, EnemyPool.GetInstance().GetObjCount("Prefabs/Type1/type_1_0"));
        Engine.Click(Find("ReplayBtn"));
        Engine.Run(0.5f);
        Engine.Click(Find("btnNormal"));
        Engine.Run(0.5f);
        // The replay's new scene pools 80 balls and takes its 50 from them, past the pooled ones that went with the old scene.
        Assert.Equal(30, EnemyPool.GetInstance().GetObjCount("ball 1"));
        Engine.Click(Find("HCast"));
        Engine.Run(1);

        Assert.NotNull(Play.Panel<GamePassPanel>());
        Assert.Equal(2, GameData.index);
        Assert.Equal(3, GameData.stars);
        Assert.Single(Play.Reports("20005"));
        Assert.EndsWith("|1,3", Assert.Single(Play.Reports("20001")));
        Assert.Equal(2, Play.Reports("20000").Count);

        Engine.Click(Find("NextBtn"));
        Engine.Run(0.5f);
        Assert.Equal("关卡: 2", Play.Text("YuLanPanel/title"));
        Assert.Equal(3, Play.Reports("20000").Count);
    }

    [Fact]
    public void TheStarsFollowTheLevelsThresholds()
    {
        Play.StartLevel();
        ScoreBoxModule score = GDK.ModuleManger.Module<ScoreBoxModule>();
        // Level 1 gives its stars at 3, 5 and 7 bricks.
        int[] expected = { 0, 0, 0, 1, 1, 2, 2, 3, 3 };
        for (int bricks = 0; bricks < expected.Length; bricks++)
        {
            Assert.Equal(expected[bricks].ToString(), score.getStarLevel());
            gdk_game_manager.DispachEvent(EventID.GAME_SCORE_ADD);
        }

        // A new start of the level counts from nothing.
        Play.StartLevel();
        Assert.Equal("0", GDK.ModuleManger.Module<ScoreBoxModule>().getStarLevel());
    }

    [Fact]
    public void ABlockAtTheBottomOffersARevive_ThenGivingUpEndsTheLevel()
    {
        Play.StartLevel(6);
        for (int i = 0; i < 3; i++)
            Play.Shoot("Point2");
        Assert.NotNull(Find("DangerBox"));
        Assert.Null(Play.Panel<UseDaojuPanel>());
        Play.Shoot("Point2");
        Assert.NotNull(Play.Panel<UseDaojuPanel>());

        Engine.Click(Find("ReviveBtn"));
        Engine.Run(1);
        Assert.Null(Play.Panel<UseDaojuPanel>());
        Assert.Null(Find("DangerBox"));
        Assert.Equal(11, Play.Bricks().Count);
        Assert.Null(Play.Panel<GamePassPanel>());

        for (int i = 0; i < 12 && Play.Panel<UseDaojuPanel>() == null; i++)
            Play.Shoot("Point2");
        Engine.Click(Find("GiveUpBtn"));
        Engine.Run(0.5f);
        Assert.Null(Play.Panel<UseDaojuPanel>());
        Assert.NotNull(Play.Panel<GameEndPanel>());
        // The fail reports the stars of the score so far: the revive broke 11 bricks, one star on level 6.
        Assert.EndsWith("|6,1", Assert.Single(Play.Reports("20002")));

        Engine.Click(Find("ReplayBtn"));
        Engine.Run(0.5f);
        Assert.Equal("关卡: 6", Play.Text("YuLanPanel/title"));
        Assert.Equal(2, Play.Reports("20000").Count);
    }
}
