/*
 * Alert with two exits. Close runs the stored callback directly. The other button opens the shop
 * on page 0 and passes the callback on, to run when the shop calls back.
 */
using Assets.Scripts.GDK;
using System;
using UnityEngine;

public class CloseADAlert : gdk_base_alert_layer
{
    System.Action callback;

    public void OnData(System.Action _callback)
    {
        callback = _callback;
    }

    public override void OnLoad()
    {
    }

    public void OncloseClick()
    {
        close();
        if (callback != null)
            callback();
    }

    public void OnBtnClick()
    {
        close();
        GDK.ModuleManger.Module<ShopPanelModule>().SetPage(0);
        gdk_game_manager.showAlert(PanelID.SHOP, delegate (GameObject node) {
            node.GetComponent<ShopPanel>().OnData(() =>
            {
                // The callback may be null, hence the null-conditional call.
                callback?.Invoke();
            });
        });
    }
}
