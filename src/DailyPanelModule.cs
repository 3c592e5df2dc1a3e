using Assets.Scripts.GDK;
using UnityEngine;

/// <summary>
/// 每日界面
/// </summary>
public class DailyPanelModule : gdk_base_Imodule
{
}
