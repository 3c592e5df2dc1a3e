/*
 * Scene class whose OnStart override does nothing.
 */
using UnityEngine;
using Assets.Scripts.GDK;

public class LevelMakeScene : gdk_base_scene
{
    public override void OnStart()
    {
        
    }

}
