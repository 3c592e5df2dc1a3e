/*
 * Shows the selected level number with a prefix chosen by levelType. The label is filled on start
 * and again on each game-play-start event, and the listener is removed on unload.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.GDK;

public class LevelBox: gdk_base_UI
{
    public Text text;

    public int levelType;   // 0 key  1 level

    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<int>(EventID.GAME_PLAY_START, showScore);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<int>(EventID.GAME_PLAY_START, showScore);
    }

    public override void OnStart()
    {
        showScore(0);
    }

    void showScore(int level)
    {
        // The event's level argument is not read: the label uses GameData.selectIndex, and any
        // levelType other than 0 or 1 leaves the text unchanged.
        if (levelType == 1)
        {
            text.text = "关卡:" + GameData.selectIndex.ToString();
        } else if (levelType == 0)
        {
            text.text = "LEVEL:" + GameData.selectIndex.ToString();
        }
        
    }
}
