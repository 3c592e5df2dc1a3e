/*
 * Module type with no members beyond those of gdk_base_Imodule.
 */
using UnityEngine;
using Assets.Scripts.GDK;

public class GameBgBoxModule : gdk_base_Imodule {
}
