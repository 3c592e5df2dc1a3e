using System.Collections.Generic;
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;

/// <summary>
/// Aim and fire. A drag over the touch cells, or the fine-aim slider, aims from the muzzle and
/// draws the dots with LineManager; the release fires the volley along the last aim.
/// </summary>
public class MuzzuleBoxModule : gdk_base_Imodule
{
    /// <summary>
    /// True while no aim waits to be fired; a touch or a slider move clears it.
    /// </summary>
    public bool isEndMove = true;

    /// <summary>
    /// Off while the preview is open and while a volley is in the air.
    /// </summary>
    private bool canShoot = true;
    private bool isTouch = false;
    private Vector2 direction = Vector2.zero;
    private LineManager lineManager;

    public MuzzuleBoxModule()
    {
        // The module lives for the whole run, so these listeners are never removed.
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_SHOOT_MOVE, aim);
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOT_OUT, shoot);
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShootStart);
        gdk_game_manager.AddEventListener<List<int>>(EventID.GAME_BALL_NUM_CHANGE, OnBallNum);
    }

    public void SetCanShoot(bool bCan)
    {
        canShoot = bCan;
    }

    public void touchStart(GameObject cell)
    {
        isTouch = true;
        isEndMove = false;
        aim(cell.transform.position);
    }

    public void touchMove(GameObject cell)
    {
        if (isTouch)
            aim(cell.transform.position);
    }

    /// <summary>
    /// Called every OnGUI, so it aims only while a touch is down.
    /// </summary>
    public void touchMove(Vector2 worldPos)
    {
        if (isTouch)
            aim(worldPos);
    }

    public void touchCancel(GameObject cell)
    {
        isTouch = false;
        shoot();
    }

    /// <summary>
    /// Every turn (and every level) starts with GAME_SHOOP_START, so the next volley may go.
    /// </summary>
    void OnShootStart()
    {
        canShoot = true;
    }

    /// <summary>
    /// BallBox counts down the balls still to fire ([2, remaining]). The recall is offered once none is left: only
    /// balls that have left come back to BallFindWay, and the turn waits for every ball.
    /// </summary>
    void OnBallNum(List<int> nums)
    {
        if (nums[0] == 2 && nums[1] == 0)
            gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_RECORD);
    }

    /// <summary>
    /// Aims from the world muzzle at pos. A point that is not above the muzzle leaves no aim.
    /// </summary>
    void aim(Vector2 pos)
    {
        LineManager line = getLine();
        Vector2 muzzle = ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
        Vector2 from = muzzle - (Vector2)line.transform.position;
        line.OnCreateBalls(from);
        direction = (pos - muzzle).normalized;
        if (canShoot && direction.y > 0)
        {
            line.Change(direction, from);
        }
        else
        {
            direction = Vector2.zero;
            line.HideAll();
        }
    }

    /// <summary>
    /// Fires the last aim: the first ball back sets the next muzzle, and the menu hides until the recall
    /// button shows.
    /// </summary>
    void shoot()
    {
        if (isEndMove)
            return;
        isEndMove = true;
        getLine().HideAll();
        if (!canShoot || direction == Vector2.zero)
            return;
        canShoot = false;
        ModuleManger.Module<BallFindWayModule>().SetShoot(false);
        gdk_game_manager.DispachEvent<Vector2>(EventID.GAME_BALL_FORCE, direction);
        gdk_game_manager.DispachEvent(EventID.HIDE_PLAY_MENU);
    }

    /// <summary>
    /// The aim dots live on the play scene's object named "LineManager"; each scene load makes a
    /// new one.
    /// </summary>
    LineManager getLine()
    {
        if (lineManager == null)
            lineManager = GameObject.Find("LineManager").GetComponent<LineManager>();
        return lineManager;
    }
}
