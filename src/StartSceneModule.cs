/*
 * Declares an empty module type deriving from gdk_base_Imodule, with no state or behavior of its
 * own.
 */
using Assets.Scripts.GDK;
using UnityEngine;
public class StartSceneModule : gdk_base_Imodule
{
}
