/*
 * Drives one tool button, whose btnIndex is the tool id. OnStart loads the stocked count from
 * GameSceneModule. Each click handler first uses a stocked item, or else charges 100 coins, or
 * else calls showTips. A successful use dispatches the tool's event and reports it through
 * LevelInfoBoxModule.sendUseToolCustomEvent.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.GDK;
using GDK;

public class GameBtnBox : gdk_base_UI
{
    public int btnIndex;
    public Text tooltext;
    /// <summary>
    /// Local copy of the stock count. Clicks decrement it before calling freshTools(1), so the
    /// label shows the new count.
    /// </summary>
    int toolNum;
    public GameObject shexianGO;
    public GameObject videoConfirmPanel;

    public override void OnLoad()
    {
    }

    public override void UnLoad()
    {
    }

    public override void OnStart()
    {
        ToolsData data = ModuleManger.Module<GameSceneModule>().getToolsNum(btnIndex);
        // A missing entry counts as zero stock.
        if(data==null){
            toolNum = 0;
        }else{
            toolNum = data.num;
        }
        // Passing 0 only refreshes the label; it does not report a tool use.
        freshTools(0);
    }

    public void freshTools(int num = 0)
    {
        // At zero stock the count label is cleared and shexianGO is shown instead.
        if(toolNum == 0)
        {
            tooltext.text = string.Empty;
            shexianGO.SetActive(true);
        }else
        {
            shexianGO.SetActive(false);
            tooltext.text = "x" + toolNum;
        }
        // Only the click handlers pass a positive num, after decrementing, so
        // GameSceneModule.OnUseTool hears only about stocked uses. Coin purchases skip this call.
        if(num>0)
            ModuleManger.Module<GameSceneModule>().OnUseTool(btnIndex);
    }

    public void showTips()
    {
        // Click handlers reach this only after both the stock and coin checks fail, so coin is
        // below 100 on that path. The video panel is then given this button's tool id.
        if(GameData.coin<100){
            videoConfirmPanel.SetActive(true);
            VideoConfirmPanel.Instance.SetToolId(btnIndex);
        }
        else{
            gdk_game_manager.message("no this tool");
        }
    }

    /// <summary>
    /// Disabling the Button component stops later clicks. Only OnEffect2Click and
    /// OnFiveTeiKuanClick call this, so those two tools work once per button lifetime, while the
    /// others stay clickable.
    /// </summary>
    public void setUesed(bool bUsed)
    {
        GetComponent<Button>().enabled = !bUsed;
    }

    #region button Events
    public void OnLockClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        if(toolNum>0){
            toolNum--;
            freshTools(1);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_LIMATE20);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ELIMATE3ONE);
        }
        else if(GameData.coin>=100){
            // The coin path leaves toolNum and the label unchanged.
            GameManager.addCoin(-100);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_LIMATE20);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ELIMATE3ONE);
        }
        else{
            showTips();
        }
    }

    /// <summary>
    /// Unlike the other handlers, the click sound plays only on the failure path; successful uses
    /// play the add-ball sound instead.
    /// </summary>
    public void OnAddTenBallsClick()
    {
        if(toolNum>0){
            toolNum--;
            freshTools(1);
            gdk_game_manager.PlaySound(AudioID.daojuaddball);
            gdk_game_manager.DispachEvent<int>(EventID.GAME_ADD_BALL, 10);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ADDBALL);
        }
        else if(GameData.coin>=100){
            GameManager.addCoin(-100);
            gdk_game_manager.PlaySound(AudioID.daojuaddball);
            gdk_game_manager.DispachEvent<int>(EventID.GAME_ADD_BALL, 10);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ADDBALL);
        }
        else{
            gdk_game_manager.PlaySound(AudioID.click);
            showTips();
        }
    }

    public void OnHCastClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        if(toolNum>0){
            toolNum--;
            freshTools(1);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_LIMATELINE);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ELIMATEONELINE);
        }
        else if(GameData.coin>=100){
            GameManager.addCoin(-100);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_LIMATELINE);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ELIMATEONELINE);
        }
        else{
            showTips();
        }
    }
    /// <summary>
    /// The button is locked before the event is dispatched, whether the use came from stock or
    /// coins.
    /// </summary>
    public void OnEffect2Click()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        if(toolNum>0){
            setUesed(true);
            toolNum--;
            freshTools(1);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_ELIMATEEFF2);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_EFFECT2);
        }else if(GameData.coin>=100){
            setUesed(true);
            GameManager.addCoin(-100);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_ELIMATEEFF2);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_EFFECT2);
        }
        else{
            showTips();
        }
    }

    public void OnFiveTeiKuanClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        if(toolNum>0){
            setUesed(true);
            toolNum--;
            freshTools(1);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_ADDIRON5);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ADDIRON);
        }
        else if(GameData.coin>=100){
            setUesed(true);
            GameManager.addCoin(-100);
            gdk_game_manager.DispachEvent(EventID.DOWNMENUE_ADDIRON5);
            ModuleManger.Module<LevelInfoBoxModule>().
                sendUseToolCustomEvent(ToolsID.TOOL_ADDIRON);
        }
        else{
            showTips();
        }
    }
    #endregion
}
