using System.Collections.Generic;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandIn;
using Xunit;

public class PlayTests
{
    /// <summary>Boots, opens the play scene and starts level 1 from the preview, as a player would.</summary>
    public static void StartLevel()
    {
        World.Boot();
        SceneManager.LoadScene(SceneID.PLAY);
        Engine.Run(0.5f);
        Engine.Click(GameObject.Find("btnNormal"));
        Engine.Run(0.5f);
    }

    [Fact]
    public void ADragFromTheMuzzleAndReleaseFiresTheVolleyTheWayDragged()
    {
        StartLevel();
        List<Vector2> shots = new List<Vector2>();
        Callback<Vector2> onForce = d => shots.Add(d);
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_BALL_FORCE, onForce);
        GameObject cell = GameObject.Find("Point3");
        Vector2 muzzle = GDK.ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
        Engine.PointerDown(cell);
        Engine.Step();
        Engine.PointerUp(cell);
        Engine.Run(0.05f);
        gdk_game_manager.RemoveEventListener<Vector2>(EventID.GAME_BALL_FORCE, onForce);

        Vector2 expected = ((Vector2)cell.transform.position - muzzle).normalized;
        Vector2 shot = Assert.Single(shots);
        Assert.True((shot - expected).magnitude < 0.01f);
        Assert.Contains(GameObject.Find("BallBox").GetComponentsInChildren<Rigidbody2D>(), b => (b.velocity.normalized - expected).magnitude < 0.01f);
    }
}
