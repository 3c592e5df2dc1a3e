/*
 * Empty module type that takes all of its behaviour from gdk_base_Imodule.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class DownBoxModule : gdk_base_Imodule
{

}
