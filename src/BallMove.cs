/*
 * Ball component holding the BallState that other scripts read and write, and choosing its sprite
 * from the selected ball index on load. While the ball stays in contact with an object tagged
 * Enemy, a timer accumulates. After a second, it gets a tiny force in one of four random
 * directions.
 */
using System;
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BallMove : gdk_base_UI
{
    private float timer;
    public BallState state;
    public Sprite[] ballSp;

    private Image ballImg;

    void OnCollisionEnter2D(Collision2D collision)
    {

    }
    void OnCollisionStay2D(Collision2D collision)
    {
        if (!collision.gameObject.CompareTag("Enemy"))
            return;
        timer += Time.deltaTime;
        // Once past 1 s, a push is applied on every stay callback, because the timer is cleared
        // only when a contact ends.
        if (timer > 1.0f)
        {
            int ran = UnityEngine.Random.Range(0, 4);
            switch (ran)
            {
                case 0:
                    GetComponent<Rigidbody2D>().AddForce(transform.up * 0.01f);
                    break;
                case 1:
                    GetComponent<Rigidbody2D>().AddForce(-transform.up * 0.01f);
                    break;
                case 2:
                    GetComponent<Rigidbody2D>().AddForce(transform.right * 0.01f);
                    break;
                case 3:
                    GetComponent<Rigidbody2D>().AddForce(-transform.right * 0.01f);
                    break;
                default:
                    break;
            }
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        timer = 0.0f;
    }

    public override void OnLoad()
    {
        showBallBg();
    }

    public void showBallBg()
    {
        ballImg = GetComponent<Image>();
        // Indices outside 0 to 5 fall back to 0; values in range index ballSp directly.
        if (GameData.useBallIndex < 0 || GameData.useBallIndex > 5)
            GameData.useBallIndex = 0;
        ballImg.sprite = ballSp[GameData.useBallIndex];
    }
}
