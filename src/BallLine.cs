/*
 * UI element that shows or hides its own game object through onShowEvent and onHideEvent.
 */
using UnityEngine;
using Assets.Scripts.GDK;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class BallLine : gdk_base_UI
{

    public void onShowEvent()
    {
        gameObject.SetActive(true);
    }
    public void onHideEvent()
    {
        gameObject.SetActive(false);
    }
    #region Image点击事件(OnButtonPush)
    /// <summary>
    /// 圆底按钮被点击时的调用事件
    /// </summary>
    public void OnDownClick()
    {
    }

    /// <summary>
    /// 钻石按钮被点击时的调用事件
    /// </summary>
    public void OnDiamonClick()
    {
    }
    #endregion
}
