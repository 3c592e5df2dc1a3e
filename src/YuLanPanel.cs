/*
 * Level preview panel that lays pooled cells in a grid under content, using the selected level's
 * stage data and giving each cell a sprite by block type. The player then starts the level with a
 * normal click or after an ad. Either way it dispatches the start, menu and ball-count events,
 * returns the cells to the pool and closes. initData replaces enemyitems with a new list, so
 * RecycleEnemys must run first, or the earlier cells are dropped without being recycled.
 */
using System.Collections.Generic;
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using Debug = System.Diagnostics.Debug;

public class YuLanPanel : Assets.Scripts.GDK.gdk_base_panel
{
    private List<GameObject> enemyitems;

    public Transform content;
    public int selectIndex;


    public Text text;

    public Sprite[] type1;
    /// <summary>
    /// Ball count for a normal start: initData resets it to 50, or to 60 from level 100 up.
    /// </summary>
    private int iHaveBallNum = 50;

    public Sprite[] type2;

    public Sprite[] type3;
    public GameObject btnAd;
    public override void OnLoad()
    {
    }
    public override void OnStart()
    {
        // Turns shooting off while the preview is open.
        GDK.ModuleManger.Module<MuzzuleBoxModule>().SetCanShoot(false);

        initData();
        // The ad button is hidden when the yulanad function is not open.
        if (!GameManager.getFuncOpen("yulanad"))
        {
            btnAd.SetActive(false);
        }
    }
    private void initData()
    {
        selectIndex = GameData.selectIndex;
        iHaveBallNum = 50;
        if (selectIndex >= 100)
        {
            iHaveBallNum = 60;
        }

        text.text = "关卡: " + selectIndex;
        // The pool is filled with 150 cells only when it reports none of this prefab.
        if (EnemyPool.GetInstance().GetObjCount("Prefabs/Items/Yulan/yulanitem") == 0)
        {
            EnemyPool.GetInstance().CreateObj(150, "Prefabs/Items/Yulan/yulanitem", "Prefabs/Items/Yulan/yulanitem",
                PoolPlayer.Instance.GetObj());
        }

        enemyitems = new List<GameObject>();
        LevelData levelData = GDK.ModuleManger.Module<EnemyBoxModule>().loadGameConfigJson(selectIndex);
        if (levelData != null)
            foreach (DataItem dataItem in levelData.Stage) 
            {
                GameObject enemyitem =
                    EnemyPool.GetInstance().GetObj("Prefabs/Items/Yulan/yulanitem", "Prefabs/Items/Yulan/yulanitem");
                // Block IDs start at 1 and fill an 11-column grid row by row. For example, ID 13
                // gives cellIndex 12, row 20-1=19 and column 12%11+1=2.
                int cellIndex = dataItem.ID - 1;
                int row = 20 - cellIndex / 11;
                float column = cellIndex % 11 + 1;

                
                enemyitem.transform.SetParent(content);
                enemyitem.transform.localScale = Vector3.one*0.6f;
           
                //位置从列表中获取
                float xx = -230 + column * 61 * 0.6f;
                // Spacing is 61 units times the 0.6 scale, 36.6 per step, so x = -230 +
                // column*36.6 and y = -200 + row*36.6. Continuing ID 13, column 2 and row 19 give
                // x = -156.8 and y = 495.4.
                enemyitem.transform.localPosition = new Vector3(xx, -200 + row * 61*0.6f, 0);
               
               
                // Types 1 and 2 index their sprite arrays directly by typeID, and any other type
                // leaves the sprite null.
                Sprite sp = null;
                if (dataItem.type == 1)
                {
                    sp = type1[dataItem.typeID];
                }
                else if (dataItem.type == 2)
                {
                    sp = type2[dataItem.typeID];
                }
                else if (dataItem.type == 3)
                {
                    // Splits typeID into a group of five and a place in it: typeID 12 gives 2 and
                    // 2, which loads tq_brick_3_2_2.
                    var color = dataItem.typeID / 5;
                    var colorType = dataItem.typeID % 5;
                    sp = Assets.Scripts.GDK.gdk_game_manager.loadSprite("UI/Brick/tq_brick_3_" + color + "_" + colorType);

                }


                enemyitem.GetComponent<YuLanItem>().setSp(sp);

                enemyitems.Add(enemyitem);
                
            }
    }

    public void onShowEvent()
    {
        // Rebuilds the preview on every show, once the last preview's cells are back in the pool.
        this.RecycleEnemys();
        initData();
        this.gameObject.SetActive(true);
    }

    public void onHideEvent()
    {
        this.gameObject.SetActive(false);
    }

    public void OnUseClick()
    {
        Assets.Scripts.GDK.gdk_game_manager.PlaySound(AudioID.click);
        // The ad path grants 3 extra balls, and the second callback only shows a message without
        // starting the level.
        GDK.ModuleManger.Module<AdvansBoxMoudle>().PlayAD(Advans.YULANADDBALL, "4", () =>
        {
            Assets.Scripts.GDK.gdk_game_manager.DispachEvent<int>(EventID.GAME_PLAY_START, selectIndex);
            Assets.Scripts.GDK.gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_MENU);
            Assets.Scripts.GDK.gdk_game_manager.DispachEvent<int>(EventID.GAME_CREATE_BALL, iHaveBallNum+3);
            this.RecycleEnemys();
            this.close();
        },()=> {
            Assets.Scripts.GDK.gdk_game_manager.message("Advertisement is being prepared");
        });
      
    }

    public void OnNormalClick()
    {
        Assets.Scripts.GDK.gdk_game_manager.PlaySound(AudioID.click);
        // The start event goes first with the level index, then the play menu and the ball count,
        // then the cells are pooled and the panel closes.
        Assets.Scripts.GDK.gdk_game_manager.DispachEvent<int>(EventID.GAME_PLAY_START, selectIndex);
        Assets.Scripts.GDK.gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_MENU);
        Assets.Scripts.GDK.gdk_game_manager.DispachEvent<int>(EventID.GAME_CREATE_BALL, iHaveBallNum);
        this.RecycleEnemys();
        this.close();
    }


    public void RecycleEnemys()
    {
        // Walks backwards so that Remove doesn't shift entries still to visit; null entries stay
        // in the list.
        for (var i = enemyitems.Count - 1; i >= 0; i--)
        {
            var targetobj = enemyitems[i];
            if (targetobj != null)
            {
                EnemyPool.GetInstance().RecycleObj(targetobj);
                enemyitems.Remove(targetobj);
            }
        }
    }
}
