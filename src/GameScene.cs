using Assets.Scripts.GDK;
using UnityEngine;

/// <summary>
/// Play scene root; the boxes in the scene do the work, so the start hook does none.
/// </summary>
public class GameScene : gdk_base_scene
{
    public override void OnStart()
    {

    }
}
