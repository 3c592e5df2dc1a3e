/*
 * Shows or hides this object in response to show and hide event calls.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class DangerBox: gdk_base_UI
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
