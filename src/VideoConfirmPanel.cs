using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// Offer a tool button opens when the player has neither that tool nor 100 coins: a rewarded video
/// grants one of the tool.
/// </summary>
public class VideoConfirmPanel : gdk_base_UI
{
    public static VideoConfirmPanel Instance;

    private int toolId;

    public override void OnLoad()
    {
        Instance = this;
    }

    /// <summary>
    /// toolId is the button's btnIndex.
    /// </summary>
    public void SetToolId(int id)
    {
        toolId = id;
    }

    public void OnWatchClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.STOREPLAY, "4", () =>
        {
            ModuleManger.Module<GameSceneModule>().OnGainTools(GameSceneModule.rewardTypes[toolId], 1);
            // A tool button reads its stock on start: it reads it again so the tool can be used now.
            foreach (GameBtnBox btn in transform.parent.gameObject.GetComponentsInChildren<GameBtnBox>())
                if (btn.btnIndex == toolId)
                    btn.OnStart();
            gameObject.SetActive(false);
        }, () =>
        {
            gdk_game_manager.message("Advertisement is being prepared");
        });
    }

    public void OnCloseClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gameObject.SetActive(false);
    }
}
