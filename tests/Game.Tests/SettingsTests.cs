/*
 * Checks the settings, achievement and debug speed panels through simulated clicks. Theme and ball
 * skin choices must survive World.Restart and apply at once in the play scene, the choices must
 * wrap, and the debug layer must write ball speeds into BallBoxModule. Click steps one frame after
 * each click so an opened or closed panel is in place before the next lookup by name.
 */
using System;
using System.Linq;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class SettingsTests
{
    static void Click(string name)
    {
        Engine.Click(GameObject.Find(name));
        Engine.Step();
    }

    /// <summary>Into level 1 (as the start button loads it; the tests have no signed-in player), past the preview.</summary>
    static void Play()
    {
        SceneManager.LoadScene(SceneID.PLAY);
        Engine.Run(0.5f);
        Click("btnNormal");
        Engine.Run(0.5f);
    }

    static string[] BallSkins()
    {
        // Returns the distinct sprite names across all balls; one entry means every ball shows the
        // same skin.
        return GameObject.Find("BallBox").GetComponentsInChildren<BallMove>().Select(b => b.GetComponent<Image>().sprite.name).Distinct().ToArray();
    }

    [Fact]
    public void ThemeAndSkinChosenInSettingsShowInThePlaySceneAndStayAfterARestart()
    {
        World.Boot();
        Click("SettingBtn");
        Click("ThemeBtn");
        Click("BallBtn");
        Click("CloseBtn");
        Assert.Null(GameObject.Find("SettingPanel(Clone)"));

        // Restart and reloading scene 0 mean the choices must come back from saved data, not from
        // memory.
        World.Restart();
        SceneManager.LoadScene(0);
        Engine.Run(2);
        Play();
        // "d2" and black text are what the theme switch leads to, and ball_1 is the chosen skin.
        Assert.Equal("d2", GameObject.Find("GameBgBox").GetComponent<Image>().sprite.name);
        Assert.Equal(Color.black, GameObject.Find("BallNumBox").GetComponent<Text>().color);
        Assert.Equal(new[] { "ball_1" }, BallSkins());
    }

    [Fact]
    public void SettingsOpenedOverThePlaySceneSwitchThemeAndBallsAtOnce()
    {
        World.Boot();
        Play();
        gdk_game_manager.showSetting(SettingID.SETTING);
        Engine.Run(0.3f);
        Click("ThemeBtn");
        Click("BallBtn");
        Assert.Equal("d2", GameObject.Find("GameBgBox").GetComponent<Image>().sprite.name);
        Assert.Equal(Color.black, GameObject.Find("BallNumBox").GetComponent<Text>().color);
        Assert.Equal(new[] { "ball_1" }, BallSkins());

        Click("CloseBtn");
        Engine.Run(0.3f);
        // Closing empties settingLayer, so the panel opened over the play scene is really gone.
        Assert.Equal(0, GameObject.Find("settingLayer").transform.childCount);
    }

    [Fact]
    public void ThemeSwitchTurnsBackAndSkinChoiceWrapsAfterTheLastLoadedSkin()
    {
        World.Boot();
        // Starting from curLight 1 and useBallIndex 5, one theme click turns back to 0. One ball
        // click moves past the last loaded skin and wraps to 0.
        GameData.curLight = 1;
        GameData.useBallIndex = 5;
        Click("SettingBtn");
        Click("ThemeBtn");
        Click("BallBtn");
        Assert.Equal(0, GameData.curLight);
        Assert.Equal(0, GameData.useBallIndex);
    }

    [Fact]
    public void AchievementsOpenFromTheLevelSelectWithTheirRowsAndClose()
    {
        World.Boot();
        Click("LevelsBtn");
        Click("AchieveBtn");
        Transform layer = GameObject.Find("panelLayer").transform;
        // The achievement panel builds five rows into its scroll content.
        Assert.Equal(5, layer.GetComponentInChildren<AchievePanel>().scrollContent.childCount);
        Click("CloseBtn");
        Assert.Equal(0, layer.childCount);
    }

    [Fact]
    public void DebugLayerShowsTheSpeedsAndSetsTheBallSpeedTheNextVolleyUses()
    {
        BallBoxModule speeds = GDK.ModuleManger.Module<BallBoxModule>();
        // BallBoxModule is shared, so the old speeds are saved first and restored in finally.
        int ball = speeds.getBallSpeed(), back = speeds.getBallBackSpeed();
        try
        {
            World.Boot();
            Click("Button");
            SpeedTest view = GameObject.Find("debugLayer").GetComponentInChildren<SpeedTest>();
            Assert.Equal(ball.ToString(), view.ballspeed.text);
            Assert.Equal(back.ToString(), view.backspeed.text);
            // Writing the input texts before OkBtn stands for typing new speeds.
            view.ballspeed.text = "600";
            view.backspeed.text = "350";
            Click("OkBtn");
            Assert.Equal(0, GameObject.Find("debugLayer").transform.childCount);

            Play();
            GameObject cell = GameObject.Find("Point2");
            Engine.PointerDown(cell);
            Engine.Step();
            Engine.PointerUp(cell);
            Engine.Run(0.1f);
            // The first ball with nonzero velocity is one in flight. Its speed must be 600,
            // checked to one decimal place.
            Rigidbody2D flying = GameObject.Find("BallBox").GetComponentsInChildren<Rigidbody2D>().First(b => b.velocity != Vector2.zero);
            Assert.Equal(600f, flying.velocity.magnitude, 1);
            // The back speed is not visible in flight, so it is read back from the module.
            Assert.Equal(350, speeds.getBallBackSpeed());
        }
        finally
        {
            speeds.setBallSpeed(ball);
            speeds.setBallBackSpeed(back);
        }
    }

    [Fact]
    public void ASpeedThatIsNoNumberChangesNothingAndTheViewCloses()
    {
        BallBoxModule speeds = GDK.ModuleManger.Module<BallBoxModule>();
        int ball = speeds.getBallSpeed();
        World.Boot();
        Click("Button");
        GameObject.Find("ballspeed").GetComponent<InputField>().text = "fast";
        // OkBtn is clicked with one frame after it, so the invalid text is handled and the view
        // closes.
        Engine.Click(GameObject.Find("OkBtn"));
        Engine.Step();
        // Text that does not parse as a number leaves the saved speed as it was before boot.
        Assert.Equal(ball, speeds.getBallSpeed());
        Assert.Null(GameObject.Find("GameDebugLayer(Clone)"));
    }
}
