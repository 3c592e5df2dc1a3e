using Assets.Scripts.GDK;
using GDK;

/// <summary>
/// PanelID.USEDAOJU, opened on GAME_OVER_DAOJU (a block reached the bottom): a rewarded video revives the player
/// (FUHUO_BOMB3 clears the bottom rows), or the player gives up (GAME_OVER_END opens GAMEEND).
/// </summary>
public class UseDaojuPanel : gdk_base_panel
{
    public void OnReviveClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.FUHUOGAME, "4", () =>
        {
            gdk_game_manager.DispachEvent(EventID.FUHUO_BOMB3);
            close();
        }, () =>
        {
            gdk_game_manager.message("Advertisement is being prepared");
        });
    }

    public void OnGiveUpClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.DispachEvent(EventID.GAME_OVER_END);
        close();
    }
}
