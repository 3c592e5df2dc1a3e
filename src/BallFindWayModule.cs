/*
 * Shared shooting state: the world and local muzzle positions, a flag that freezes the local
 * position once set, and a total-ball count defaulting to 50. BallFindWay writes these values when
 * the first ball returns.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;

public class BallFindWayModule : gdk_base_Imodule
{
    private int allBalls = 50;
    private Vector2 shootPos;
    private Vector2 wordShootPos;
    private bool isSet = false;

    public void SetWordShootPos(Vector2 pos)
    {
        wordShootPos = pos;
    }

    public Vector2 GetWordShootPos()
    {
        return wordShootPos;
    }

    public void SetShootPos(Vector2 pos)
    {
        if (isSet == false)
        {
            shootPos = pos;
        }
    }

    public Vector2 getShootPos()
    {
        return shootPos;
    }

    public bool IsShoot()
    {
        return isSet;
    }

    public void SetShoot(bool haveMuzzel)
    {
        isSet = haveMuzzel;
    }

    public void SetAllBallNum(int num)
    {
        allBalls = num;
    }

    public int GetAllBallNums()
    {
        return allBalls;
    }
}
