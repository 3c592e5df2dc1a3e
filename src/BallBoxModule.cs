/*
 * Shared round state that BallBox writes and reads: base and added ball counts, a pending extra
 * count, launch and return speeds, a counter of balls sent out, the "all balls back" flag and a
 * test counter. BallBox sets the counts after creating or adding balls, bumps the sent-out counter
 * on each launch and clears it before a volley.
 */
using GDK;
using UnityEngine;
using Assets.Scripts.GDK;

public class BallBoxModule : gdk_base_Imodule
{
    private int curBallNums = 50;
    private int curAddBallNums;
    private int curlimitBall;
    private int ballSpeed = 1200;
    private int ballbackSpeed = 700;
    /// <summary>
    /// Counts launches since the last CleanSendOut.
    /// </summary>
    private int sendOutBalls;
    /// <summary>
    /// Starts at 5 and rises by one with each AddTestType call.
    /// </summary>
    private int testType = 5;
    /// <summary>
    /// 已经回收所有小球
    /// </summary>
    private bool isBallsBack = false;

    public void SetBallNum(int num)
    {
        curBallNums = num;
    }

    public void SetAddBallNum(int num)
    {
        curAddBallNums = num;
    }

    public void SetAddLimitBallNum(int num)
    {
        curlimitBall = num;
    }
    public int GetBallNum()
    {
        // Base plus added balls, for example 50 + 3 = 53.
        return curBallNums + curAddBallNums;
    }

    public int GetComBallsNum()
    {
        return curBallNums;
    }

    public void SetBallBack(bool bBack)
    {
        isBallsBack = bBack;
    }

    //小球是否回来
    public bool GetBallsBack()
    {
        return isBallsBack;
    }

    public void OnSendOut()
    {
        sendOutBalls++;
    }
    public void CleanSendOut()
    {
        sendOutBalls = 0;
    }
    public int GetSendOut()
    {
        return sendOutBalls;
    }

    //设置小球速度
    public void setBallSpeed(int sp)
    {
        ballSpeed = sp;
    }

    //设置小球返回的速度
    public void setBallBackSpeed(int sp)
    {
        ballbackSpeed = sp;
    }

    //获取小球速度
    public int getBallSpeed()
    {
        return ballSpeed;
    }

    public int getBallBackSpeed()
    {
        return ballbackSpeed;
    }

    public void AddTestType()
    {
        testType++;
    }
    public int getTestType()
    {
        return testType;
    }
}
