/*
 * Module class deriving from gdk_base_Imodule with no members of its own.
 */
using UnityEngine;
using Assets.Scripts.GDK;

public class LevelMakeSceneModule : gdk_base_Imodule
{
}
