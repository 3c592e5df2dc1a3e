using System.Collections.Generic;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

public class PlayTests
{
    [Fact]
    public void ADragFromTheMuzzleAndReleaseFiresTheVolleyTheWayDragged()
    {
        Play.StartLevel();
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

    [Fact]
    public void TheSliderAimsAlongTheMuzzleLineAndLettingGoFires()
    {
        Play.StartLevel();
        Engine.Click(GameObject.Find("SliderBtn"));
        Engine.Step();
        GameObject slider = GameObject.Find("Slider");
        slider.GetComponent<Slider>().value = 0.9f;
        Engine.PointerUp(slider);
        Engine.Run(0.05f);

        // 0.9 aims 200 to the right of the muzzle, 30 above it.
        Vector2 expected = new Vector2(200, 30).normalized;
        Assert.Contains(GameObject.Find("BallBox").GetComponentsInChildren<Rigidbody2D>(), b => (b.velocity.normalized - expected).magnitude < 0.01f);
    }
}
