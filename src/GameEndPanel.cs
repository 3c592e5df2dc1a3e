using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// PanelID.GAMEEND, opened on GAME_OVER_END (the player gave up the revive). It reports the fail; its buttons replay
/// the level or go back to the screen the level was opened from, each after the fail screen's interstitial.
/// </summary>
public class GameEndPanel : gdk_base_panel
{
    public override void OnLoad()
    {
        ModuleManger.Module<LevelInfoBoxModule>().sendFailCustomEvent();
    }

    public void OnReplayClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        System.Action go = () =>
        {
            // Enters the level again as the main menu's play does.
            ModuleManger.Module<LevelInfoBoxModule>().sendCustomEvent();
            gdk_game_manager.loadScene(SceneID.PLAY);
        };
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.XPSBREPLAY, "2", go, go);
    }

    public void OnBackClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        System.Action go = () => gdk_game_manager.blackScene();
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.XPSBBACK, "2", go, go);
    }
}
