/*
 * Declares a module type on gdk_base_Imodule that adds no members.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class AchievePanelModule : gdk_base_Imodule
{
}
