/*
 * Shows the player's coin total in a Text. It listens for UPDATA_COIN while loaded, removes that
 * listener on unload, and draws the value once at start.
 */
using Assets.Scripts.GDK;
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 钻石显示
/// </summary>
public class DiamonBox : gdk_base_UI
{
    public Text text;
    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<Int32>(EventID.UPDATA_COIN, showScore);
    }
    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<Int32>(EventID.UPDATA_COIN, showScore);

    }

    public override void OnStart()
    {
        showScore(0);
    }

    /// <summary>
    /// The event's integer is ignored, and the text is always read from GameData.coin.
    /// </summary>
    private void showScore(int coin) {
        text.text = GameData.coin.ToString();
    }

    
}
