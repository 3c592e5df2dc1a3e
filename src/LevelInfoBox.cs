/*
 * Handles the main menu buttons, each of which plays the click sound and then opens a panel or
 * loads a scene. The play button also fixes the selected level and reports game entry through
 * LevelInfoBoxModule before it loads the play scene.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.GDK;
using GDK;

public class LevelInfoBox: gdk_base_UI
{
    public RectTransform StartBtn;

    public int curS = 0;

    public override void OnStart()
    {
        Debug.Log ("LevelInfoBox:" + gameObject.name);
        Debug.Log ("LevelInfoBox OnStart!");
    }

    public void OnShowSettingClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.SETTING);
    }

    public void OnShowPlayClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        // selectIndex must be set before sendCustomEvent, which reports it, and before the scene
        // loads. Once every level is passed, index is one past the last, so the last one opens.
        GameData.selectIndex = System.Math.Min(GameData.index, ModuleManger.Module<LevelPanelModule>().GetAllLevelsNum());

        ModuleManger.Module<LevelInfoBoxModule>().sendCustomEvent();

        gdk_game_manager.loadScene(SceneID.PLAY);
    }

    public void OnShowDaysClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.DAYLY);
        
        // After a delay of 1 on the runtime timer, an ad request follows the daily panel; both of
        // its completion callbacks do nothing.
        gdk_runTime.setTimeOut(delegate {
            ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.XPSIGN, "2", delegate
            {
                return;

            }, delegate
            {
                return;
            });
        }, 1);
    }

    public void OnShowChoicesClick () {
        gdk_game_manager.PlaySound(AudioID.click);
        // Goes to the level select scene without changing selectIndex.
        gdk_game_manager.loadScene(SceneID.SELECT);
    }

    public void OnShopClick()
    {
        // The shop page is set before the panel is shown, so the panel opens on page 0.
        ModuleManger.Module<ShopPanelModule>().SetPage(0);
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.SHOP);
    }

    public void OnDiamondShopClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.DIAMONDSHOP);
    }
}
