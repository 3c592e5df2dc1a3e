/*
 * Shows one of two background sprites, chosen at start from GameData.curLight and later from the
 * int payload of CHOICE_GAME_BG. Any index outside 0–1 falls back to 0, so bgs needs at least two
 * entries.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.GDK;

public class GameBgBox : gdk_base_UI
{
    public Image bg;
    public Sprite[] bgs;

    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener<int>(EventID.CHOICE_GAME_BG, showBg);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener<int>(EventID.CHOICE_GAME_BG, showBg);
    }

    public override void OnStart()
    {
        int index = 0;
        index = getIntImgBg();
        // For example, curLight 3 shows bgs[0].
        if(index<0 || index>1)
            index = 0;
        bg.sprite = bgs[index];
    }

    void showBg(int index)
    {
        if(index<0 || index>1)
            index = 0;
        bg.sprite = bgs[index];
    }

    /// <summary>
    /// Returns "UI/d1" only for curLight 0; any other value gives "UI/d2".
    /// </summary>
    public string getImgBg()
    {
        if(GameData.curLight==0)
            return "UI/d1";
        else
            return "UI/d2";
    }

    public int getIntImgBg(){
        return GameData.curLight;
    }

}
