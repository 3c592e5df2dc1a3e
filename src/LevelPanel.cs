/*
 * Level select panel that shows the player's stars and coins, fills a scroll view with 150 level
 * entries cloned from a template, and scrolls toward the current level. Its buttons play a click
 * sound, then return to the lobby or open the shop, achievement or diamond shop panel.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelPanel : gdk_base_UI
{
    public RectTransform scrollContent;
    public RectTransform rowItemBox;
    public Scrollbar sbar;

    public Text zuanshiText;
    public Text starsText;
	
	public override void OnStart ()
	{
        starsText.text = GameData.stars+"";
        zuanshiText.text = GameData.coin + "";
        initData();
	}
	
    public void initData()
    {
        // The template is shown while cloning and hidden again afterwards, so only the clones
        // appear.
        rowItemBox.gameObject.SetActive(true);
        gdk_utils.removeAllChildren(scrollContent);
        int levelCounts = 150;
        for (int i = 1; i <= levelCounts; i++)
        {
            RectTransform item = GameObject.Instantiate(rowItemBox);
            item.gameObject.SetActive(true);
            item.SetParent(scrollContent, false);

            item.GetComponent<LevelItem>().OnData(i);
        }
        rowItemBox.gameObject.SetActive(false);
        OnSkipToCur();
    }
	

    private void OnSkipToCur()
    {
        // Levels below 20 leave the scrollbar where it is; otherwise, with 4 levels per row and 37
        // rows, index 50 gives (150 - 50) / 4 = 25 rows below and a value of 25/37, about 0.68.
        if (GameData.index >= 20)
        {
            int rowCount = 37;
            int rowsBelow = (150 - GameData.index) / 4;
            float pLine = rowsBelow * 1f / rowCount;
            float startValue = pLine;
            // The start and end values are both pLine, so the 0.1 second tween simply sets the
            // scrollbar to that value.
            DOTween.To(() =>
            {
                sbar.value = startValue;
                return startValue;
            }, (v) =>
            {
                sbar.value = v;
            },
            pLine, 0.1f).SetEase(Ease.InElastic);
        }
    }
	
	public void OnBackLobbyClick()
    {
		gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.blackScene();
    }

    public void OnShopClick()
    {
        ShopPanelModule pm = GDK.ModuleManger.Module<ShopPanelModule>();
        pm.SetPage(0);
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.SHOP);
    }

    public void OnAchieveClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.ACHIEVE);
    }

    public void OnPackageClick()
    {
        // The shop and diamond shop share ShopPanelModule, and SetPage picks page 0 or 1 before
        // the panel opens.
        ShopPanelModule pm = GDK.ModuleManger.Module<ShopPanelModule>();
        pm.SetPage(1);
        gdk_game_manager.PlaySound(AudioID.click);
        gdk_game_manager.showPanel(PanelID.DIAMONDSHOP);
    }
}
