/*
 * Reports game analytics events for the selected level, each keyed on GameData.selectIndex, so
 * callers must set that index first. Entering starts the game event. Fail, pass, first pass and
 * pause each end that event, then send the level together with the star level string from
 * ScoreBoxModule.
 */
using Assets.Scripts.GDK;
using System.Collections.Generic;
using UnityEngine;
using GDK;
public class LevelInfoBoxModule: gdk_base_Imodule
{
    public void sendCustomEvent()
    {
        // The ad module is told about game entry before the start and enter events are sent for
        // the same selectIndex.
        ModuleManger.Module<AdvansBoxMoudle>().OnEnterGame ();

        GameManager.startGameEvent(GameData.selectIndex);
        GameManager.sendCustomEvent(CustomEventID.ENTER_GAME, GameData.selectIndex.ToString());

    }

    public void sendFailCustomEvent()
    {
        GameManager.endGameEvent(GameData.selectIndex);
        var starLevel = ModuleManger.Module<ScoreBoxModule>().getStarLevel();
        
        GameManager.sendCustomEvent(CustomEventID.FAILED_GAME, new List<string> {GameData.selectIndex.ToString(), starLevel});

    }

    public void sendPassCustomEvent()
    {
        GameManager.endGameEvent(GameData.selectIndex);
        var starLevel = ModuleManger.Module<ScoreBoxModule>().getStarLevel();
        GameManager.sendCustomEvent(CustomEventID.PASS_GAME, new List<string> {GameData.selectIndex.ToString(), starLevel});
        
    }

    public void sendFirstPassCustomEvent()
    {
        GameManager.endGameEvent(GameData.selectIndex);
        var starLevel = ModuleManger.Module<ScoreBoxModule>().getStarLevel();
        GameManager.sendCustomEvent(CustomEventID.FIRST_PASS_GAME, new List<string> {GameData.selectIndex.ToString(), starLevel});
        
    }

    public void sendPauseCustomEvent()
    {
        GameManager.endGameEvent(GameData.selectIndex);
        var starLevel = ModuleManger.Module<ScoreBoxModule>().getStarLevel();
        GameManager.sendCustomEvent(CustomEventID.PAUSE_GAME, new List<string> {GameData.selectIndex.ToString(), starLevel});
    }

    /// <summary>
    /// Tool use neither starts nor ends the game event; it only sends the level with the tool id.
    /// </summary>
    public void sendUseToolCustomEvent(string toolID)
    {
        GameManager.sendCustomEvent(CustomEventID.USETOOL_GAME, new List<string> {GameData.selectIndex.ToString(), toolID});
    }
}
