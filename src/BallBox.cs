/*
 * Runs the balls of a shooting round, driven by events that gdk_game_manager delivers to the
 * handlers registered in OnLoad. CreatBall fills allBalls from EnemyPool at the muzzle, and
 * AddBall and onLitAddBall add more. OnAddForce arms a volley, which OnUpdate feeds to shootBall
 * one ball per interval, and OnAllBallBack steers the balls home. Ball counts, launch count, speed
 * and the "back" flag live in BallBoxModule, and shoot positions live in BallFindWayModule. Count
 * changes go out as GAME_BALL_NUM_CHANGE with a two-item list of tag and count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GDK;
using GDK;
using DG.Tweening;

public class BallBox : gdk_base_UI
{
    public Transform ball;
    public Rigidbody2D[] allBall;//所有小球
    public List<GameObject> allBalls;

    public float shootingSpeed = 20f;
    public GameObject balls;
    public int curAddBallNums;
    public int curlimitBall;
    public int curBallNums = 50;
    public bool gameOver;
    /// <summary>
    /// Local launch position read from BallFindWayModule in OnStart and CreatBall, and handed out
    /// by getMuzzlePos.
    /// </summary>
    public Vector3 muzzlePos;

    /// <summary>
    /// Seconds of accumulated frame time between two launches in OnUpdate.
    /// </summary>
    private float dirTime = 0.05f;
    private Coroutine sendBalls;
    private Coroutine tickCor;
    private float countTime = 0;
    /// <summary>
    /// Index of the next ball in allBalls, which is also the number launched in the current volley;
    /// OnAddForce resets it to 0.
    /// </summary>
    private int sendNum = 0;
    private bool isShooting = false;
    public bool curShoting = false;
    private Vector2 dirPos;
    public bool gameStart = false;


    /// <summary>
    /// UnLoad removes these same seven handlers, so a listener added here needs a matching removal
    /// there.
    /// </summary>
    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<int>(EventID.GAME_CREATE_BALL, CreatBall);
        gdk_game_manager.AddEventListener<int>(EventID.GAME_ADD_BALL, AddBall);
        gdk_game_manager.AddEventListener<int>(EventID.GAME_LIT_ADD_BALL, onLitAddBall);
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_BALL_FORCE, OnAddForce);
        gdk_game_manager.AddEventListener(EventID.GAME_ALLBALL_BACK, OnAllBallBack);
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShoot);
        gdk_game_manager.AddEventListener(EventID.BALLCHANGE, OnChangeBall);

    }
    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_CREATE_BALL, CreatBall);
        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_ADD_BALL, AddBall);
        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_LIT_ADD_BALL, onLitAddBall);
        gdk_game_manager.RemoveEventListener<Vector2>(EventID.GAME_BALL_FORCE, OnAddForce);
        gdk_game_manager.RemoveEventListener(EventID.GAME_ALLBALL_BACK, OnAllBallBack);
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, OnShoot);
        gdk_game_manager.RemoveEventListener(EventID.BALLCHANGE, OnChangeBall);

    }

    public override void OnStart()
    {
        muzzlePos = getMuzzle();
        allBalls = new List<GameObject>();

        string dirPath = "Prefabs/ball 1";
        // Hands the pool a count of 80 under the "ball 1" key, the same key that CreatBall and
        // AddBall draw from.
        EnemyPool.GetInstance().CreateObj(80, "ball 1", dirPath, transform);
    }

    public override void OnUpdate()
    {
        if (isShooting)
        {
            countTime += Time.deltaTime;
            // The check is strict and any leftover time is dropped on reset: at 30 fps (0.033 s
            // per frame) countTime reaches 0.067 on the second frame, so one ball leaves every two
            // frames, about 15 per second.
            if (countTime > dirTime)
            {
                shootBall();
                countTime = 0;
            }
            // This is checked after the launch, so the volley stops on the frame that launches
            // ball number curBallNums + curAddBallNums.
            if (sendNum >= curBallNums + curAddBallNums)
            {
                isShooting = false;
            }
        }
    }



    void shootBall()
    {
        GameObject ball = allBalls[sendNum];
        if (ball)
        {
            sendNum++;
            int allNums = curBallNums + curAddBallNums;
            int speed = getBallSpeed();
            // Only Ready balls are launched, but sendNum has already advanced, so a ball in any
            // other state is skipped and still counted.
            if (ball.GetComponent<BallMove>().state == BallState.Ready)
            {
                ball.GetComponent<BallMove>().state = BallState.Battle;
                ball.GetComponent<CircleCollider2D>().isTrigger = false;
                ball.GetComponent<Rigidbody2D>().velocity = dirPos.normalized * speed;

                SendOutBall();
                List<int> vs = new List<int>();
                vs.Add(2);
                // Tag 2 carries the number still waiting: with 50 balls, the third launch sends
                // [2, 47].
                vs.Add(allNums - sendNum);
                gdk_game_manager.DispachEvent(EventID.GAME_BALL_NUM_CHANGE, vs);
            }
        }
    }
    //清空小球
    public void RemoveAllChild()
    {
        isShooting = false;
        // Runs backwards so that RemoveAt does not shift the entries still to be visited.
        for (int i = allBalls.Count - 1; i >= 0; i--)
        {
            GameObject ball = allBalls[i];
            // Velocity is zeroed before the ball goes back to the pool, so a reused ball does not
            // start out moving.
            ball.GetComponent<Rigidbody2D>().velocity = Vector2.zero;            
            allBalls.RemoveAt(i);
            EnemyPool.GetInstance().RecycleObj(ball);
        }
    }

    //生成小球
    private void CreatBall(int nums)
    {
        RemoveAllChild();
        // Read before SetShootPos below, so this holds the shoot position stored by an earlier
        // call or by OnStart.
        muzzlePos = getMuzzle();
        curAddBallNums = 0;
        curBallNums = nums;
        Vector2 firstPos;
        for (int i = 0; i < curBallNums; i++)
        {
            GameObject ball = EnemyPool.GetInstance().GetObj("ball 1", "Prefabs/effect/ball 1");
            Transform go = ball.transform;
            go.SetParent(transform);
            go.localScale = Vector3.one;
            // Every new ball sits at x 0 and the muzzle's local y, stacked on the same spot.
            go.localPosition = new Vector2(0, muzzlePos.y);
            go.gameObject.layer = 9;
            ball.SetActive(true);
            //炮口小球
            go.GetComponent<BallMove>().state = BallState.Ready;
            allBalls.Add(go.gameObject);
        }
        // nums must be at least 1, since the first ball's world and local positions become the
        // stored shoot positions.
        GDK.ModuleManger.Module<BallFindWayModule>().SetWordShootPos((Vector2)allBalls[0].transform.position);
        GDK.ModuleManger.Module<BallFindWayModule>().SetShootPos((Vector2)allBalls[0].transform.localPosition);

        firstPos = allBalls[0].transform.position;
        gdk_game_manager.DispachEvent<Vector2>(EventID.GAME_BALL_POS_CHANGE, firstPos);

        SetBalls();
        SetAddBalls();
        List<int> vs = new List<int>();
        // Tag 1 carries the full count of balls loaded.
        vs.Add(1);
        vs.Add(curBallNums);
        gdk_game_manager.DispachEvent(EventID.GAME_BALL_NUM_CHANGE, vs);
    }

    private void onLitAddBall(int nums)
    {
        // Held back as a pending count until OnShoot turns it into real balls and clears it.
        curlimitBall+=nums;
    }

    //吃掉添加小球
    private void AddBall(int nums)
    {
        curAddBallNums += nums;
        Transform parent = balls.GetComponent<Transform>();
        for (int i = 0; i < nums; i++)
        {
            GameObject ballObj = EnemyPool.GetInstance().GetObj("ball 1", "Prefabs/effect/ball 1");
            Transform go = ballObj.transform;
            go.SetParent(parent);
            // New balls are placed at the first ball's world position, so allBalls must already
            // hold at least one ball.
            go.position = allBalls[0].GetComponent<Transform>().position;
            go.gameObject.layer = 9;
            go.GetComponent<BallMove>().state = BallState.Ready;
            allBalls.Add(go.gameObject);
        }
        SetAddBalls();
        List<int> vs = new List<int>();
        vs.Add(1);
        vs.Add(curBallNums + curAddBallNums);
        gdk_game_manager.DispachEvent(EventID.GAME_BALL_NUM_CHANGE, vs);
    }

    //给所有小球添加力
    private void OnAddForce(Vector2 direction)
    {
        // Restores normal time, so the volley plays at full speed whatever scale was set before.
        Time.timeScale = 1;
        dirPos = direction;
        sendNum = 0;
        // The module's launch counter is cleared here and then increased once per launched ball by
        // SendOutBall.
        CleanSendOut();
        isShooting = true;
    }
    private System.Collections.IEnumerator TickSend()
    {
        int tickCount = 0;
        bool bFast =false;
        for (int i = 0; i < 30; i++)
        {
            yield return new WaitForSeconds(1f);
            tickCount++;
            // tickCount reaches 4 after the fourth one-second wait, so GAME_QUICKBG fires once at
            // about 4 s and the loop ends after 30 s.
            if(!bFast && tickCount>3)
            {
                bFast = true;
                gdk_game_manager.DispachEvent(EventID.GAME_QUICKBG, 0);
            }
        }
    }


    //非阻塞发射小球--效果不好
    private IEnumerator LineLaunch(Vector2 direction)
    {
        int curCount = curBallNums + curAddBallNums;
        int ballSpeed = getBallSpeed();
		
        // Unlike shootBall, this launches every entry in allBalls whatever its state, counting
        // curCount down from the total.
        for (int i = 0; i < allBalls.Count; i++)
        {
            yield return new WaitForSeconds(0.05f);
            allBalls[i].GetComponent<BallMove>().state = BallState.Battle;
            allBalls[i].GetComponent<CircleCollider2D>().isTrigger = false;
            allBalls[i].GetComponent<Rigidbody2D>().velocity = direction.normalized * ballSpeed;
            SendOutBall();
            curCount--;
			List<int>vs = new List<int>();
			vs.Add(2);
			vs.Add(curCount);
			gdk_game_manager.DispachEvent(EventID.GAME_BALL_NUM_CHANGE, vs);
        }
    }

    // 获取发射口位置
    public Vector3 getMuzzlePos()
    {
        return muzzlePos;
    }

    private Vector3 getMuzzle()
    {
        return GDK.ModuleManger.Module<BallFindWayModule>().getShootPos();
    }

    private Vector2 getWordMuzzle()
    {
        return GDK.ModuleManger.Module<BallFindWayModule>().GetWordShootPos();
    }

    //小球是否回来
    private bool IsBBack()
    {
        return GDK.ModuleManger.Module<BallBoxModule>().GetBallsBack();
    }

    private void SetBBack(bool bBack)
    {
        GDK.ModuleManger.Module<BallBoxModule>().SetBallBack(bBack);
    }

    private void SendOutBall()
    {
        GDK.ModuleManger.Module<BallBoxModule>().OnSendOut();
    }
    private void CleanSendOut()
    {
        GDK.ModuleManger.Module<BallBoxModule>().CleanSendOut();
    }
    private void SetBalls()
    {
        GDK.ModuleManger.Module<BallBoxModule>().SetBallNum(curBallNums);
    }
    private void SetAddBalls()
    {
        GDK.ModuleManger.Module<BallBoxModule>().SetAddBallNum(curAddBallNums);
    }
    //获取小球球速度
    private int getBallSpeed()
    {
        return GDK.ModuleManger.Module<BallBoxModule>().getBallSpeed();
    }

    public void OnAllBallBack()
    {
        isShooting = false;
		// Stops any stored launch coroutine so that no ball leaves after the recall.
		if (sendBalls != null)
		{
			StopCoroutine(sendBalls);
			sendBalls = null;
		}
        SetBBack(true);
        Vector2 wordMuzzle = getWordMuzzle();
        int ballBackSpeed = getBallSpeed();
        // Bore and SLEEP balls are left alone, and Ready balls only get a unit leftward velocity.
        for (int k = 0; k < allBalls.Count; k++)
        {
            switch (allBalls[k].GetComponent<BallMove>().state)
            {
                case BallState.Bore:
                    {
						continue;
                    }
                case BallState.SLEEP:
                    {
						continue;
                    }
                case BallState.Ready:
                    {
                        allBalls[k].GetComponent<BallMove>().state = BallState.BACK;
                        allBalls[k].GetComponent<Rigidbody2D>().velocity = Vector2.left;
						continue;
                    }
                default:
                    {
                        allBalls[k].GetComponent<BallMove>().state = BallState.BACK;
                        // A moving ball becomes a trigger and flies to the world muzzle, while a
                        // ball at rest is moved there at once.
                        if(allBalls[k].GetComponent<Rigidbody2D>().velocity!=Vector2.zero)
                        {
                            allBalls[k].GetComponent<CircleCollider2D>().isTrigger = true;
                            Vector2 backPos = wordMuzzle - allBalls[k].GetComponent<Rigidbody2D>().position;
                            // Uses the launch speed: a ball at (0, 500) with the muzzle at (0,
                            // -800) gets direction (0, -1) and, at the default 1200, a velocity of
                            // (0, -1200).
                            allBalls[k].GetComponent<Rigidbody2D>().velocity = backPos.normalized * ballBackSpeed;
                        }
                        else
                        {
                            allBalls[k].GetComponent<Rigidbody2D>().position = wordMuzzle;
                        }
                        break;
                    }
            }
        }
    }
    //球开始发射
    public void OnShoot()
    {
		// Every ball is reset to Ready first, and AddBall then creates the pending extra balls,
		// which are already Ready.
		OnChangeBall();
		if (curlimitBall > 0)
		{
			AddBall (curlimitBall);
			curlimitBall = 0;
		}
        List<int> vs = new List<int>();
        vs.Add(1);
        vs.Add(curBallNums + curAddBallNums);
        gdk_game_manager.DispachEvent(EventID.GAME_BALL_NUM_CHANGE, vs);
    }

    //球样式变换   (用于主题转换)
    public void OnChangeBall()
    {
		
       for (int i = 0; i < allBalls.Count; i++)
        {
            // Refreshes each ball's look for the current theme and marks it ready to launch.
            allBalls[i].GetComponent<BallMove>().showBallBg();
            allBalls[i].GetComponent<BallMove>().state = BallState.Ready;
        }
    }
}
