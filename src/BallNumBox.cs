/*
 * Text label for the returned-ball count. It listens for count changes, ball position changes and
 * background choice. It follows the ball's x and switches between black and white text.
 */
using UnityEngine;
using Assets.Scripts.GDK;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class BallNumBox : gdk_base_UI
{
    private int selectIndex = 0;

    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<List<int>>(EventID.GAME_BALL_NUM_CHANGE, showBallNum);
        gdk_game_manager.AddEventListener<int>(EventID.CHOICE_GAME_BG, changeBg);
        gdk_game_manager.AddEventListener<Vector2>(EventID.GAME_BALL_POS_CHANGE, changePos);
        changeBg(GameData.curLight);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<List<int>>(EventID.GAME_BALL_NUM_CHANGE, showBallNum);
        gdk_game_manager.RemoveEventListener<int>(EventID.CHOICE_GAME_BG, changeBg);
        gdk_game_manager.RemoveEventListener<Vector2>(EventID.GAME_BALL_POS_CHANGE, changePos);
    }

    public void changePos(Vector2 pos)
    {
        // Clamps x to the range -330 to 330 before moving the label.
        if (pos.x < -330)
            pos.x = -330;
        if (pos.x > 330)
            pos.x = 330;
        transform.position = pos;
    }

    public void changeBg(int index)
    {
        // Background 1 uses black text; any other value uses white.
        if (index == 1)
        {
            transform.GetComponent<Text>().color = Color.black;
            return;
        }
        transform.GetComponent<Text>().color = Color.white;
    }

    // 展示剩余小球数
    public void showBallNum( List<int> curList)
    {
        // Splits the count into a base part capped at GetComBallsNum and an extra part. Example:
        // with a cap of 5, a count of 7 shows "x5+2" and a count of 3 shows "x3".
        int comBallNum = GDK.ModuleManger.Module<BallBoxModule>().GetComBallsNum();
        int secondNum = 0;
        if (curList[1] <= comBallNum)
            comBallNum = curList[1];
        else
            secondNum = curList[1] - comBallNum;
        showBallNum(curList[0], comBallNum, secondNum);
    }

    public void showBallNum(int index, int baseNum, int addNum)
    {
        // Once index 3 has been shown, updates with index 2 are ignored.
        if (selectIndex == 3 && index == 2)
            return;
        selectIndex = index;
        showNum(baseNum, addNum);
    }

    public void showNum(int baseNum, int addNum)
    {
        if(addNum > 0)
        {
            transform.GetComponent<Text>().text = "x" + baseNum.ToString() + "+" + addNum.ToString();
            return;
        }
        if(baseNum > 0)
        {
            transform.GetComponent<Text>().text = "x" + baseNum.ToString();
            return;
        }
        // With both parts at zero, the label is cleared.
        transform.GetComponent<Text>().text = string.Empty;
    }
}
