using Assets.Scripts.GDK;

/// <summary>
/// Bottom menu of the play scene with the tool buttons (GameBtnBox children) and the way to the
/// fine-aim slider.
/// </summary>
public class MenuBox : gdk_base_UI
{
    public void onShowEvent()
    {
        gameObject.SetActive(true);
    }

    public void onHideEvent()
    {
        gameObject.SetActive(false);
    }

    public void OnSliderClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_SLIDER);
    }
}
