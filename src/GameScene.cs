using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// Play scene root; the boxes in the scene do the work. The score module listens from its creation
/// on, so it is made with the play scene.
/// </summary>
public class GameScene : gdk_base_scene
{
    public override void OnStart()
    {
        ModuleManger.Module<ScoreBoxModule>();
    }
}
