/*
 * Collects balls as they return to the bottom box. When a moving ball's trigger reaches this
 * object, the ball is stopped. The first ball back in a volley sets the shared shoot position in
 * BallFindWayModule, and later balls are tweened to that point. Every arrival goes through
 * OnCount, which doubles the time scale once 80% of the sent-out balls are back. When all of them
 * are back, OnCount resets time, tells BallBoxModule, and fires the shot-start and menu events.
 * OnAddForce, hooked to the ball-force event, resets the count and the speed-up flag for the next
 * volley.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.Scripts.GDK;

using UnityEngine;
using DG.Tweening;

public class BallFindWay : gdk_base_UI
{
    public int ballNum = 0;
    /// <summary>
    /// Set once the 2x speed-up has been applied, so it happens at most once per volley.
    /// </summary>
    private bool bFast = false;
    public float boreSpeed = 0.2f;
	public int addNum = 1;
    /// <summary>
    /// World position where the first returning ball stopped, with y snapped to this box; later
    /// balls in the same volley are tweened to it.
    /// </summary>
    private Vector2 curShootpos;
    /// <summary>
    /// Holds the last index broadcast on GAME_QUICKBG.
    /// </summary>
    private int showIndex = 3;

    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<int>(EventID.GAME_QUICKBG, OnQuick);
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_BALL_FORCE, OnAddForce);
    }


    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_QUICKBG, OnQuick);
        gdk_game_manager.RemoveEventListener<Vector2>(EventID.GAME_BALL_FORCE, OnAddForce);
    }

    void OnAddForce(Vector2 pos)
    {
        // Reset when a shot starts so the returned-ball count restarts from zero.
        addNum = 0;
        bFast = false;
    }

    private void OnQuick(int index)
    {
        showIndex = index;
    }

    public override void OnStart()
    {
        addNum = 0;
        GDK.ModuleManger.Module<BallFindWayModule>().SetWordShootPos(transform.position);
	}
    void OnCount()
    {
        addNum++;
        int allNum = GDK.ModuleManger.Module<BallBoxModule>().GetSendOut();
        // Example: with 10 balls sent out, the 8th return gives 8/10 = 0.8 and triggers the
        // speed-up; multiplying by 1.0f avoids integer division, which would stay 0 until every
        // ball was back.
        if (bFast == false && addNum * 1.0f / allNum >= 0.8f)
        {
            bFast = true;
            Time.timeScale = 2.0f;
            gdk_game_manager.DispachEvent<int>(EventID.GAME_QUICKBG, 1);
        }

        // The payload's first element, 3, is the index BallNumBox checks; the second is the number
        // returned so far.
        List<int> ballNumList = new List<int>();
        ballNumList.Add(3);
        ballNumList.Add(addNum);
        gdk_game_manager.DispachEvent<List<int>>(EventID.GAME_BALL_NUM_CHANGE, ballNumList);

        // An equality test, so the end-of-volley events fire once, on the return that matches the
        // sent-out count exactly.
        if (addNum == GDK.ModuleManger.Module<BallBoxModule>().GetSendOut())
        {
            Time.timeScale = 1.0f;
            GDK.ModuleManger.Module<BallBoxModule>().SetBallBack(false);
            gdk_game_manager.DispachEvent(EventID.GAME_SHOOP_START);
            gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_MENU);
            gdk_game_manager.DispachEvent<int>(EventID.GAME_QUICKBG, 2);
        }
    }
    void OnTriggerStay2D(Collider2D ball)
    {
        if (!ball.CompareTag("Ball"))
            return;

        ball.GetComponent<CircleCollider2D>().isTrigger = false;

        BallState bs = ball.GetComponent<BallMove>().state;
        // Balls already counted (SLEEP), already tweening (Bore) or without a state are skipped so
        // they are not counted twice.
        if (bs == BallState.SLEEP || bs == BallState.Bore || bs == BallState.NONE)
            return;
        if (bs == BallState.BACK)
        {
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            // No muzzle is fixed yet, so this ball becomes it: its x is kept and its y is snapped
            // to the box's y.
            if (GDK.ModuleManger.Module<BallFindWayModule>().IsShoot() == false)
            {
                curShootpos = ball.GetComponent<Transform>().position;
                Vector2 curBox = transform.position;
                curShootpos.y = curBox.y;
                ball.GetComponent<Transform>().position = curShootpos;
                GDK.ModuleManger.Module<BallFindWayModule>().SetWordShootPos(curShootpos);

                Vector2 localPos = ball.GetComponent<Transform>().localPosition;
                GDK.ModuleManger.Module<BallFindWayModule>().SetShootPos(localPos);

                // Locks the position; SetShootPos ignores later calls while the flag is set, and
                // later balls take the MoveToMuzzle path.
                GDK.ModuleManger.Module<BallFindWayModule>().SetShoot(true);
                ball.GetComponent<BallMove>().state = BallState.SLEEP;
                OnCount();
                gdk_game_manager.DispachEvent<Vector2>(EventID.GAME_BALL_POS_CHANGE, curShootpos);
                return;
            }

            // Later balls tween to the first ball's world position and are counted when the tween
            // completes.
            StartCoroutine(MoveToMuzzle(ball.transform, curShootpos));
        }
    }
    /// <summary>
    /// Same handling as OnTriggerStay2D, but only balls in state NONE are skipped here.
    /// </summary>
    void OnTriggerEnter2D(Collider2D ball)
    {
        if(!ball.CompareTag ("Ball"))
            return;
        ball.GetComponent<CircleCollider2D>().isTrigger = false;
        if (ball.GetComponent<BallMove>().state != BallState.NONE)
        {
            ball.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
            //增加开枪的地方
            if (GDK.ModuleManger.Module<BallFindWayModule>().IsShoot() == false)
            {
                curShootpos = ball.GetComponent<Transform>().position;
                Vector2 curBox = transform.position;
                curShootpos.y = curBox.y;
                ball.GetComponent<Transform>().position = curShootpos;

                GDK.ModuleManger.Module<BallFindWayModule>().SetWordShootPos(curShootpos);

                Vector2 localPos = ball.GetComponent<Transform>().localPosition;
                GDK.ModuleManger.Module<BallFindWayModule>().SetShootPos(localPos);

                GDK.ModuleManger.Module<BallFindWayModule>().SetShoot(true);
                ball.GetComponent<BallMove>().state = BallState.SLEEP;
                OnCount();
                gdk_game_manager.DispachEvent<Vector2>(EventID.GAME_BALL_POS_CHANGE, curShootpos);
                return;
            }
            StartCoroutine(MoveToMuzzle(ball.transform, curShootpos));
        }
    }

    private int getBallBackSpeed()
    {
        return GDK.ModuleManger.Module<BallBoxModule>().getBallBackSpeed();
    }

    private Vector2 getMuzzle()
    {
        return GDK.ModuleManger.Module<BallFindWayModule>().getShootPos();
    }

    /// <summary>
    /// Sets state Bore first so the trigger callbacks ignore the ball during the tween; duration is
    /// distance over speed, e.g. 300 units at speed 600 gives 0.5 s, and the completion callback
    /// sleeps and counts the ball.
    /// </summary>
    public IEnumerator MoveToMuzzle(Transform ball, Vector2 muzzle)
    {
        ball.GetComponent<BallMove>().state = BallState.Bore;
        Vector2 rpos = ball.GetComponent<Rigidbody2D>().position;

        int speed = getBallBackSpeed();
        //求两点间距离
        float dis = (rpos - muzzle).magnitude;

        //根据速度和路程求运动时间
        float time = dis / speed;

        //开始移动,使用Dotween动画
        DOTween.To(() => rpos, x => ball.GetComponent<Rigidbody2D>().position = x, muzzle, time).OnComplete(() =>
        {
            ball.GetComponent<CircleCollider2D>().isTrigger = false;
            ball.GetComponent<BallMove>().state = BallState.SLEEP;
            OnCount();
        });
        // The coroutine only waits one fixed step; the DOTween tween runs on its own.
        yield return new WaitForFixedUpdate();
    }

}
