/*
 * Shows the ball-recall button. A click plays a sound, disables the button and dispatches
 * GAME_ALLBALL_BACK. The button is enabled again each time onShowEvent runs.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class DownBox: gdk_base_UI
{
    public Button downBtn;

    public void onShowEvent()
    {
        gameObject.SetActive(true);
        downBtn.enabled = true;
    }

    public void onHideEvent()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 回球
    /// </summary>
    public void OnDownClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        // Disabling here stops repeated clicks from sending the recall event more than once before
        // the box is shown again.
        downBtn.enabled = false;
        gdk_game_manager.DispachEvent(EventID.GAME_ALLBALL_BACK);
    }

    public void OnDiamonClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
    }
}
