using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// PanelID.GAMEPASS, opened on GAME_WIN. It saves the level's stars (the score module's star level), unlocks the next
/// level on a first pass and reports the pass; its buttons go to the next level (none after the last), replay this
/// one or go back to the screen the level was opened from, each after the pass screen's interstitial.
/// </summary>
public class GamePassPanel : gdk_base_panel
{
    public Text text;
    /// <summary>
    /// The three star images and their sprites: [empty, full].
    /// </summary>
    public Image[] stars;
    public Sprite[] starssp;

    public override void OnLoad()
    {
        int level = GameData.selectIndex;
        int star = int.Parse(ModuleManger.Module<ScoreBoxModule>().getStarLevel());
        LevelSceneModule levels = ModuleManger.Module<LevelSceneModule>();
        // The total follows the saved stars, which OnLevelStar overwrites.
        GameData.stars += star - levels.GetLevelStars(level);
        levels.OnLevelStar(level, star);
        gdk_game_manager.DispachEvent<int>(EventID.UPDATA_STAR, GameData.stars);

        if (level == GameData.index)
        {
            GameData.index = level + 1;
            ModuleManger.Module<LevelInfoBoxModule>().sendFirstPassCustomEvent();
        }
        else
        {
            ModuleManger.Module<LevelInfoBoxModule>().sendPassCustomEvent();
        }

        text.text = "关卡: " + level;
        transform.Find("NextBtn").gameObject.SetActive(level < ModuleManger.Module<LevelPanelModule>().GetAllLevelsNum());
        for (int i = 0; i < stars.Length; i++)
            stars[i].sprite = starssp[i < star ? 1 : 0];
    }

    public void OnNextClick()
    {
        play(Advans.XPGGNEXT, GameData.selectIndex + 1);
    }

    public void OnReplayClick()
    {
        play(Advans.XPGGREPLAY, GameData.selectIndex);
    }

    public void OnBackClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.XPGGBACK, "2", back, back);
    }

    void back()
    {
        gdk_game_manager.blackScene();
    }

    /// <summary>
    /// Enters a level as the main menu's play does.
    /// </summary>
    void play(string adId, int level)
    {
        gdk_game_manager.PlaySound(AudioID.click);
        System.Action go = () =>
        {
            GameData.selectIndex = level;
            ModuleManger.Module<LevelInfoBoxModule>().sendCustomEvent();
            gdk_game_manager.loadScene(SceneID.PLAY);
        };
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(adId, "2", go, go);
    }
}
