/*
 * Declares a module type that derives from gdk_base_Imodule and adds no members.
 */
using Assets.Scripts.GDK;

public class SelectPointMoudle : gdk_base_Imodule
{
}
