/*
 * Reports a fixed total of 150 levels, the same count LevelPanel builds.
 */
using Assets.Scripts.GDK;
using UnityEngine;

public class LevelPanelModule : gdk_base_Imodule
{
    private int counts = 150;



    public int GetAllLevelsNum()
    {
        return counts;
    }
}
