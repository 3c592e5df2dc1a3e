/*
 * Fills one level cell: its label, a rainbow marker, its lock or star display, and a click handler
 * that opens the play scene. Cells compare their index with GameData.index. A higher index is
 * locked, an equal index shows three empty stars, and a lower index shows the stars earned.
 */
using DG.Tweening;
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.UI;

public class LevelItem: gdk_base_layer
{
    public Text textIndex;

    /// <summary>
    /// Kept from OnData so the click handler knows which level to open.
    /// </summary>
    private int _splitIndex;
    public Image[] stars;

    public Sprite[] starssp;

    public Transform caihong;
    public Transform lockicon;

    /// <summary>
    /// for TableView.
    /// </summary>
    public void OnData(int splitIndex)
    {
        this._splitIndex = splitIndex;

        // Unity's object check skips the label when none is assigned.
        if (textIndex)
        {
            textIndex.text = splitIndex.ToString();
        }

        // The rainbow marker is switched on here only when LevelSceneModule reports a colour
        // level.
        if (ModuleManger.Module<LevelSceneModule>().isColorLevel(splitIndex))
        {
            caihong.gameObject.SetActive(true);
        }

        lockicon.gameObject.SetActive(false);
        
        // With GameData.index 5, cell 7 is locked, cell 5 shows three empty stars, and cell 3
        // shows its earned stars.
        if (splitIndex > GameData.index)
        {
            stars[0].gameObject.SetActive(false);
            stars[1].gameObject.SetActive(false);
            stars[2].gameObject.SetActive(false);
            lockicon.gameObject.SetActive(true);
            
        }
        else if (splitIndex == GameData.index) 
        {
            stars[0].sprite = starssp[0];
            stars[1].sprite = starssp[0];
            stars[2].sprite = starssp[0];

            stars[0].gameObject.SetActive(true);
            stars[1].gameObject.SetActive(true);
            stars[2].gameObject.SetActive(true);

        }
        else 
        {
            stars[0].gameObject.SetActive(true);
            stars[1].gameObject.SetActive(true);
            stars[2].gameObject.SetActive(true);

            // Stars fill from the left: earnedStars 2 fills stars 0 and 1 and dims star 2 to alpha
            // 50 of 255. A count of 0 or less leaves all three empty; above 3 fills all three.
            int earnedStars = ModuleManger.Module<LevelSceneModule>().GetLevelStars(splitIndex);
            for (int i = 0; i < 3; i ++){
                if (i <= earnedStars-1){
                    stars[i].sprite = starssp[1];
                }
                else {
                    stars[i].sprite = starssp[0];
                    stars[i].color = new Color32(255, 255, 255, 50);
                }
            }
        }
        
        bindClick();
    }

    public override void OnLoad()
    {
        
    }

    public override void OnStart()
    {
        
    }

    public override void UnLoad()
    {
        
    }

    void bindClick()
    {
        gameObject.AddComponent<Button>().onClick.AddListener(delegate
        {
            onClick();
        });
    }

    void onClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        // The lock is checked again on click, so a locked cell only shows a message and leaves
        // selectIndex unchanged.
        if (_splitIndex > GameData.index)
        {
            gdk_game_manager.message("关卡未解锁");
            return;
        }

        // selectIndex is set before loadScene, so it holds this level when the play scene starts.
        GameData.selectIndex = _splitIndex;
        gdk_game_manager.loadScene(SceneID.PLAY);
    }

}
