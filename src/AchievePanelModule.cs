using Assets.Scripts.GDK;
using Assets.Scripts.GDK.ScriptsInspector;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Has no members of its own; all behaviour comes from gdk_base_Imodule.
/// </summary>
public class AchievePanelModule : gdk_base_Imodule
{
}
