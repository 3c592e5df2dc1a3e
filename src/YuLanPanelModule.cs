/*
 * Returns the selected level index kept in GameData.
 */
using UnityEngine;
using Assets.Scripts.GDK;
public class YuLanPanelModule : gdk_base_Imodule
{
    public int getCurSelect()
    {
        return GameData.selectIndex;
    }
}
