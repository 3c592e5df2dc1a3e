using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// Bottom menu of the play scene with the tool buttons (GameBtnBox children) and the way to the
/// fine-aim slider.
/// </summary>
public class MenuBox : gdk_base_UI
{
    public override void OnLoad()
    {
        // The score module listens from its creation on, so it is made with the play scene.
        ModuleManger.Module<ScoreBoxModule>();
    }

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
