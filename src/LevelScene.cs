/*
 * Scene class whose OnStart override does nothing.
 */
using Assets.Scripts.GDK;
using UnityEngine;

public class LevelScene : gdk_base_scene
{
    public override void OnStart()
    {

    }
}
