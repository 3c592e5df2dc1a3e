/*
 * On every GUI event, converts the mouse position to world space and reports it to the
 * MuzzuleBoxModule as a touch move.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;

public class SelectPointBox : gdk_base_UI
{


    private void OnGUI()
    {

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        ModuleManger.Module<MuzzuleBoxModule>().touchMove((Vector2)pos);


    }


}
