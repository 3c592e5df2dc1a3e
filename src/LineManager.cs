/*
 * Draws an aiming line of pooled small balls from a start point along a direction, with one bounce
 * off the left, right or top edge. OnCreateBalls must run first: it creates the 60 small balls and
 * the big ball once and skins the big ball from GameData.useBallIndex. Each Change call lays the
 * balls out again, hides those past an edge and marks the bounce point with the big ball; HideAll
 * hides everything.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class LineManager : MonoBehaviour
{

    public Transform[] balls;
    public Transform smallBall;
    public Transform bigBall;

    public Transform bottompos;
    public Transform toppos;

    /// <summary>
    /// Pool size, and the spacing in local units between neighbouring balls on the line.
    /// </summary>
    private int ballnums = 60;
    private int balldirect = 25;

    private bool isInit = false;

    private Transform bigBallGO;
    public Image bigBallImg;

    public Sprite[] ballsSp;

    public void changeBigBallBg()
    {
        
        // bigBallImg can be unset before the first OnCreateBalls, hence the null check;
        // GameData.useBallIndex picks the sprite from ballsSp.
        if (bigBallImg != null)
        {
            bigBallImg.sprite = ballsSp[GameData.useBallIndex];
        }
    }
    public void OnCreateBalls(Vector2 formPos)
    {
        changeBigBallBg();

        // Objects are created only on the first call; later calls just reskin the big ball.
        if (isInit == false)
        {
            isInit = true;
            bigBallGO = Instantiate(bigBall);
            bigBallImg = bigBallGO.GetComponent<Image>();

            balls = new Transform[ballnums];
            for (int i = 0; i < ballnums; i++)
            {
                Transform ball = Instantiate(smallBall);
                ball.SetParent(transform);
                ball.localScale = Vector3.one;
                ball.localPosition = formPos;
                ball.gameObject.layer = 8;
                ball.gameObject.SetActive(false);
                balls[i] = ball;
            }

            bigBallGO.SetParent(transform);
            bigBallGO.gameObject.SetActive(false);

            changeBigBallBg();
            
        }
    }

    public void Change(Vector2 direction, Vector2 formPos)
    {
        bool _ischange = false;
        bigBallGO.gameObject.SetActive(false);
        Vector2 _direction = direction;
        Vector2 _formPos = formPos;
        // _index is the ball index at the bounce, so balls after it are counted again from the
        // bounce point.
        int _index = 0;
        for (int i = 0; i < balls.Length; i++)
        {
            if (_ischange)
            {
                balls[i].localPosition = new Vector2(_formPos.x + _direction.x * balldirect * (i-_index), _formPos.y + _direction.y * balldirect * (i - _index));
            }
            else
            {
                // Before a bounce, ball i sits at formPos + direction * 25 * i.
                balls[i].localPosition = new Vector2(formPos.x + direction.x * balldirect * i, formPos.y + direction.y * balldirect * i);
                
            }
            // Example for the left wall: from (0,0) with direction (-0.6, 0.8), ball 24 reaches x
            // = -360; the edge y is 0.8 * -360 / -0.6 = 480 and the offset is 480 * 9 / 360 = 12,
            // so the big ball goes to (-351, 468), and the new direction (351, 468) normalizes to
            // (0.6, 0.8), the mirror of the old one.
            if (balls[i].localPosition.x <= -360)
            {
                balls[i-1].gameObject.SetActive(false);
                balls[i].gameObject.SetActive(false);
                // Only the first edge crossing creates a bounce; later crossings just hide balls.
                if (_ischange == false)
                {
                    bigBallGO.gameObject.SetActive(true);
                    float _y = formPos.y + direction.y * (-360f - formPos.x) / direction.x;
                    float _off = _y * 9 / 360;
                    // The bounce point sits 9 units inside the wall and is lowered by _off.
                    _formPos = new Vector2(-360 + 9, _y - _off);
                    _index = i;
                    _ischange = true;
                    _direction = new Vector2( formPos.x + (360 - 9), _y - _off - formPos.y).normalized;
                    bigBallGO.localPosition = _formPos;
                }
                
            }
            else if(balls[i].localPosition.x >= 360)
            {
                // The right wall mirrors the left case, with the bounce point at x = 351.
                balls[i - 1].gameObject.SetActive(false);
                balls[i].gameObject.SetActive(false);
                if (_ischange == false)
                {
                    bigBallGO.gameObject.SetActive(true);
                    float _y = formPos.y + direction.y * (360f - formPos.x) / direction.x;
                    float _off = _y * 9 / 360;
                    _formPos = new Vector2(360 - 9, _y -_off);
                    _index = i;
                    _ischange = true;
                    _direction = new Vector2( formPos.x - (360- 9), _y - _off - formPos.y).normalized;
                    bigBallGO.localPosition = _formPos;
                }
            }
            else if (balls[i].localPosition.y >= toppos.localPosition.y)
            {
                balls[i - 1].gameObject.SetActive(false);
                balls[i].gameObject.SetActive(false);
                if (_ischange == false)
                {
                    bigBallGO.gameObject.SetActive(true);
                    // This is the x at which the original ray meets the top line; the new
                    // direction keeps the x step and flips the y step.
                    float x = ((direction.x * (toppos.localPosition.y - formPos.y) / (direction.y)) + formPos.x);
                    _formPos = new Vector2(x, toppos.localPosition.y);
                    _index = i;
                    _ischange = true;
                    _direction = new Vector2(_formPos.x - formPos.x, formPos.y - _formPos.y).normalized;
                    bigBallGO.localPosition = _formPos;
                }
            }
            else if (balls[i].localPosition.y <= bottompos.localPosition.y)
            {
                // A ball past the bottom line is only hidden: no bounce, and its neighbour stays
                // as it is.
                balls[i].gameObject.SetActive(false);
            }
            else
            {
                balls[i].gameObject.SetActive(true);
            }
        }
        
    }

    public void HideAll()
    {
        for (int i = 0; i < balls.Length; i++)
        {
            balls[i].gameObject.SetActive(false);
        }
        // bigBallGO exists only after OnCreateBalls has run.
        if (bigBallGO)
        {
            bigBallGO.gameObject.SetActive(false);
        }
    }
}
