using Assets.Scripts.GDK;

/// <summary>
/// Double-speed notice, shown while most balls are back and the game runs at twice the speed.
/// </summary>
public class QuickPanel : gdk_base_UI
{
    public void onShowEvent()
    {
        gameObject.SetActive(true);
    }

    public void onHideEvent()
    {
        gameObject.SetActive(false);
    }
}
