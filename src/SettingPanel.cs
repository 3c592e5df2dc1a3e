using Assets.Scripts.GDK;

/// <summary>
/// Settings view opened by PanelID.SETTING (and SettingID.SETTING); for now it only closes.
/// </summary>
public class SettingPanel : gdk_base_panel
{
    public void OnCloseClick()
    {
        close();
    }
}
