using Assets.Scripts.GDK;

/// <summary>
/// Settings view opened by PanelID.SETTING (and SettingID.SETTING): the theme switch, the ball skin choice and close.
/// Both choices are kept in GameData (PlayerPrefs), so they stay after a restart.
/// </summary>
public class SettingPanel : gdk_base_panel
{
    /// <summary>
    /// Switches the theme between 0 and 1; GameBgBox and BallNumBox answer CHOICE_GAME_BG.
    /// </summary>
    public void OnThemeClick()
    {
        GameData.curLight = GameData.curLight == 1 ? 0 : 1;
        gdk_game_manager.DispachEvent<int>(EventID.CHOICE_GAME_BG, GameData.curLight);
    }

    /// <summary>
    /// Picks the skin after the current one among the loaded skins (GameData.ballArray), wrapping round;
    /// BallBox answers BALLCHANGE.
    /// </summary>
    public void OnBallClick()
    {
        BallModel[] skins = GameData.ballArray;
        int next = 0;
        for (int i = 0; i < skins.Length; i++)
            if (skins[i].index == GameData.useBallIndex)
                next = (i + 1) % skins.Length;
        GameData.useBallIndex = skins[next].index;
        gdk_game_manager.DispachEvent(EventID.BALLCHANGE);
    }

    public void OnCloseClick()
    {
        close();
    }
}
