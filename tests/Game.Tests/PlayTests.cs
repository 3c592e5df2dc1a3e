/*
 * Drives the play scene through the UnityStandIn engine with simulated pointer, mouse and slider
 * input, and checks where the ball volley goes. Each test starts a level with Play.StartLevel and
 * reads the muzzle position from BallFindWayModule. It then feeds input, advances frames, and
 * compares normalized directions against the expected aim within a 0.01 tolerance.
 */
using System.Collections.Generic;
using System.Linq;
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
        // The listener is added before the drag so the GAME_BALL_FORCE event raised on release is
        // caught. It is removed afterwards so later tests cannot append to this list.
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_BALL_FORCE, onForce);
        GameObject cell = GameObject.Find("Point3");
        Vector2 muzzle = GDK.ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
        // Down, one frame, then up: the Step between them lets the press be handled before the
        // release fires the volley.
        Engine.PointerDown(cell);
        Engine.Step();
        Engine.PointerUp(cell);
        Engine.Run(0.05f);
        gdk_game_manager.RemoveEventListener<Vector2>(EventID.GAME_BALL_FORCE, onForce);

        // Only direction is compared, so the vector from the muzzle to the pressed cell is
        // normalized and speed is ignored.
        Vector2 expected = ((Vector2)cell.transform.position - muzzle).normalized;
        // Assert.Single also checks that the one release raised exactly one force event.
        Vector2 shot = Assert.Single(shots);
        Assert.True((shot - expected).magnitude < 0.01f);
        Assert.Contains(GameObject.Find("BallBox").GetComponentsInChildren<Rigidbody2D>(), b => (b.velocity.normalized - expected).magnitude < 0.01f);
    }

    [Fact]
    public void AimDotsThatReachASideWallBounceUpAndAwayFromIt()
    {
        Play.StartLevel();
        GameObject cell = GameObject.Find("Point5");
        Vector2 muzzle = GDK.ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
        foreach (int side in new[] { -1, 1 })
        {
            // Toward a wall, 200 above the muzzle where it crosses x = +-360: the last dots shown come after the bounce.
            Engine.PointerDown(cell);
            // Adding half the screen size turns the centre-relative target into a screen position
            // for the mouse.
            Engine.MouseMove(new Vector3(side * 360 + Screen.width / 2, muzzle.y + 200 + Screen.height / 2, 0));
            Engine.Step();
            // Only the active dots are drawn for this aim, and the last two give the direction of
            // the final segment.
            Transform[] shown = GameObject.Find("LineManager").GetComponent<LineManager>().balls.Where(b => b.gameObject.activeSelf).ToArray();
            Vector3 step = shown[shown.Length - 1].localPosition - shown[shown.Length - 2].localPosition;
            // For side -1 (left wall) the last step must go right and up; for side +1 it must go
            // left and up.
            Assert.True(step.x * side < 0 && step.y > 0, side + ": " + step);
        }
    }

    [Fact]
    public void TheSliderAimsAlongTheMuzzleLineAndLettingGoFires()
    {
        Play.StartLevel();
        Engine.Click(GameObject.Find("SliderBtn"));
        Engine.Step();
        GameObject slider = GameObject.Find("Slider");
        // Setting the value and then sending PointerUp stands for dragging the slider and letting
        // go; the release is what fires.
        slider.GetComponent<Slider>().value = 0.9f;
        Engine.PointerUp(slider);
        Engine.Run(0.05f);

        // 0.9 aims 200 to the right of the muzzle, 30 above it.
        Vector2 expected = new Vector2(200, 30).normalized;
        Assert.Contains(GameObject.Find("BallBox").GetComponentsInChildren<Rigidbody2D>(), b => (b.velocity.normalized - expected).magnitude < 0.01f);
    }
}
