/*
 * Module type that declares no members beyond gdk_base_Imodule.
 */
using Assets.Scripts.GDK;
using UnityEngine;

public class InfoPanelModule: gdk_base_Imodule
{
    
}
