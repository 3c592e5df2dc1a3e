/*
 * Panel type with no members of its own beyond gdk_base_panel.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class InfoPanel: gdk_base_panel
{
    
}
