/*
 * Routes gameplay events to child panel components and result panels. The menu, slider and record
 * (down) boxes are mutually exclusive: each show handler hides the other two. The danger, enemy
 * and quick boxes toggle on their own. Game-over and win events open panels through showPanel.
 * OnLoad and UnLoad must register and remove the same handler delegates with matching payload
 * types, or listeners stay attached after unload.
 */
using UnityEngine;
using Assets.Scripts.GDK;

public class GameCtolBox : gdk_base_UI {
    /// <summary>
    /// Each of these transforms must carry the component its handlers fetch: MenuBox, SliderBox,
    /// DownBox, DangerBox, EnemyBox and QuickPanel. GetComponent is called on every event.
    /// </summary>
    public Transform menuBox;
    public Transform sliderBox;
    public Transform downBox;
    public Transform dangerBgBox;
    public Transform enmeyBox;
    public Transform qucikBox;

    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener(EventID.SHOW_PLAY_MENU, showMenu);
        gdk_game_manager.AddEventListener(EventID.SHOW_PLAY_SLIDER, showSlider);
        gdk_game_manager.AddEventListener(EventID.SHOW_PLAY_RECORD, showDown);

        gdk_game_manager.AddEventListener(EventID.HIDE_PLAY_MENU, hideMenu);

        gdk_game_manager.AddEventListener(EventID.SHOW_PLAY_DANGER, showDangerBg);
        gdk_game_manager.AddEventListener(EventID.HIDE_PLAY_DANGER, hideDangerBg);

        gdk_game_manager.AddEventListener<int>(EventID.GAME_PLAY_START, showEnemy);

        gdk_game_manager.AddEventListener(EventID.GAME_OVER_DAOJU, OnGameOverDaoju);
        gdk_game_manager.AddEventListener(EventID.GAME_OVER_END, OnGameOverEnd);
        gdk_game_manager.AddEventListener(EventID.GAME_WIN, OnGameWin);

        gdk_game_manager.AddEventListener<int>(EventID.GAME_QUICKBG, OnQuick);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.SHOW_PLAY_MENU, showMenu);
        gdk_game_manager.RemoveEventListener(EventID.SHOW_PLAY_SLIDER, showSlider);
        gdk_game_manager.RemoveEventListener(EventID.SHOW_PLAY_RECORD, showDown);

        gdk_game_manager.RemoveEventListener(EventID.HIDE_PLAY_MENU, hideMenu);

        gdk_game_manager.RemoveEventListener(EventID.SHOW_PLAY_DANGER, showDangerBg);
        gdk_game_manager.RemoveEventListener(EventID.HIDE_PLAY_DANGER, hideDangerBg);

        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_PLAY_START, showEnemy);

        gdk_game_manager.RemoveEventListener(EventID.GAME_OVER_DAOJU, OnGameOverDaoju);
        gdk_game_manager.RemoveEventListener(EventID.GAME_OVER_END, OnGameOverEnd);
        gdk_game_manager.RemoveEventListener(EventID.GAME_WIN, OnGameWin);

        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_QUICKBG, OnQuick);
    }

    /// <summary>
    /// Starts with every panel except the enemy box hidden.
    /// </summary>
    public override void OnStart()
    {
        hideDown();
        hideMenu();
        hideSlider();
        hideDangerBg();
        hideQuick();
    }

    #region private methods
    /// <summary>
    /// The target panel is shown before the other two are hidden.
    /// </summary>
    void showMenu()
    {
        menuBox.GetComponent<MenuBox>().onShowEvent();

        hideSlider();
        hideDown();
    }

    void hideMenu()
    {
        menuBox.GetComponent<MenuBox>().onHideEvent();
    }

    void showSlider()
    {
        sliderBox.GetComponent<SliderBox>().onShowEvent();

        hideMenu();
        hideDown();
    }

    void hideSlider()
    {
        sliderBox.GetComponent<SliderBox>().onHideEvent();
    }

    void showDown()
    {
        downBox.GetComponent<DownBox>().onShowEvent();

        hideSlider();
        hideMenu();
    }

    void hideDown()
    {
        downBox.GetComponent<DownBox>().onHideEvent();
    }

    void showDangerBg()
    {
        dangerBgBox.GetComponent<DangerBox>().onShowEvent();
    }

    void hideDangerBg()
    {
        dangerBgBox.GetComponent<DangerBox>().onHideEvent();
    }

    void showEnemy(int index)
    {
        enmeyBox.GetComponent<EnemyBox>().onShowEvent(index);
    }

    void hideEnemy()
    {
        enmeyBox.GetComponent<EnemyBox>().onHideEvent();
    }


    /// <summary>
    /// For example, payload 1 shows the quick panel, 2 hides it, and 0 or 3 leaves it as is.
    /// </summary>
    void OnQuick(int showIndex)
    {
        switch(showIndex)
        {
            case 1:
            showQuick();
            break;
            case 2:
            hideQuick();
            break;
            default:
            break;
        }
    }

    void showQuick()
    {
        qucikBox.GetComponent<QuickPanel>().onShowEvent();
    }

    void hideQuick()
    {
        qucikBox.GetComponent<QuickPanel>().onHideEvent();
    }


    /// <summary>
    /// Reached from GAME_OVER_DAOJU.
    /// </summary>
    void OnGameOverDaoju()
    {
        gdk_game_manager.showPanel(PanelID.USEDAOJU);
    }

    void OnGameOverEnd()
    {
        gdk_game_manager.showPanel(PanelID.GAMEEND);
    }

    void OnGameWin()
    {
        gdk_game_manager.showPanel(PanelID.GAMEPASS);
    }
    #endregion
}
