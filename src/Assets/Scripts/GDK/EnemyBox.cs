/*
 * Holds an 11-column grid of level blocks taken from EnemyPool, shows only rows below endL, and
 * handles game events by dropping blocks one row or hitting them by column, row, bomb pattern or
 * bottom rows. onShowEvent resets counters and calls initData, which recycles the previous grid,
 * builds the new one from EnemyBoxModule's level config and calls showEnemy. From the second
 * GAME_SHOOP_START on, setCanShoting widens the visible band, reapplies showEnemy and runs
 * downOneLine. Most effects end in OnSkillEnd, whose delayed check dispatches GAME_WIN once no
 * active type_1/type_3 block and no hidden block remain.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GDK;
using UnityEngine.Events;
using DG.Tweening;
namespace Assets.Scripts.GDK
{
    public class EnemyBox : gdk_base_UI
    {
        LevelData curLevelCfg;
        /// <summary>
        /// Counts GAME_SHOOP_START events since onShowEvent; blocks only start dropping from the
        /// second one.
        /// </summary>
        int curShotTimes = 0;
        int curLevel = 1;
        /// <summary>
        /// Rows with index below endL are active and can be hit, rows at or above it stay hidden;
        /// starts at 11 (rows 0 to 10) and becomes 12 once dropping begins.
        /// </summary>
        int endL = 11;
        /// <summary>
        /// Row capacity of the grid. initData places blocks up to row 23.
        /// </summary>
        int maxLine = 25;
        LevelData _GameConfigData;
        /// <summary>
        /// Indexed [row][column] with 11 columns; row 0 is the bottom, since downOneLine moves a
        /// block from row i to i - 1 and 64 units lower.
        /// </summary>
        GameObject[][] enemys;
        /// <summary>
        /// Set when GAME_WIN is dispatched so the delayed checks queued by OnSkillEnd fire it once
        /// per level; onShowEvent clears it.
        /// </summary>
        bool isGameEnd = false;
        /// <summary>
        /// Each handler added here has a matching removal in UnLoad; a new listener needs both, or
        /// the delegate stays registered after unload.
        /// </summary>
        public override void OnLoad()
        {
            gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, setCanShoting);
            gdk_game_manager.AddEventListener(EventID.DOWNMENUE_LIMATE20, onElimateTweenty);
            gdk_game_manager.AddEventListener(EventID.DOWNMENUE_LIMATELINE, onElimateBottom);


            gdk_game_manager.AddEventListener(EventID.FUHUO_BOMB3, onElimateBottomWith3);

            gdk_game_manager.AddEventListener(EventID.DOWNMENUE_ELIMATEEFF2, onEffectTwo);
            gdk_game_manager.AddEventListener<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, onElimate);
        }
        public override void UnLoad()
        {
            gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, setCanShoting);
            gdk_game_manager.RemoveEventListener(EventID.DOWNMENUE_LIMATE20, onElimateTweenty);
            gdk_game_manager.RemoveEventListener(EventID.DOWNMENUE_LIMATELINE, onElimateBottom);

            gdk_game_manager.RemoveEventListener(EventID.FUHUO_BOMB3, onElimateBottomWith3);

            gdk_game_manager.RemoveEventListener(EventID.DOWNMENUE_ELIMATEEFF2, onEffectTwo);
            gdk_game_manager.RemoveEventListener<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, onElimate);
        }
        public override void OnStart()
        {
        }

        /// <summary>
        /// Instantiates num inactive copies of the prefab at pathName into the pool under key
        /// filename, parented to PoolPlayer's object.
        /// </summary>
        void loadPreRes(int num, string filename, string pathName)
        {
            EnemyPool.GetInstance().CreateObj(num, filename, pathName, PoolPlayer.Instance.GetObj());
        }

        public void onShowEvent(int index)
        {
            // Resets per-level state before initData, which reads endL through showEnemy.
            isGameEnd = false;
            curLevel = index;
            endL = 11;
            curShotTimes = 0;
            initData(index);
            // The GAME_SHOOP_START dispatched next also reaches setCanShoting, registered in
            // OnLoad, so it counts toward the two-event threshold.
            gameObject.SetActive(true);

            //发出射击
            gdk_game_manager.DispachEvent(EventID.GAME_SHOOP_START);
            ModuleManger.Module<AdvansBoxMoudle>().PlayBanner();
        }
        public void onHideEvent()
        {
            gameObject.SetActive(false);
        }
        /// <summary>
        /// Returns blocks to the pool before the next level. Triggered or already-received blocks
        /// are only dropped from the grid and are not pooled here.
        /// </summary>
        public void RemoveAllChild()
        {
            // Nothing to clear before the first level has been built.
            if (enemys == null || enemys.Length == 0)
                return;
            for (int i = 0; i < enemys.Length; i++)
            {
                // Column count is fixed at 11 to match the row arrays made in initData.
                for (int j = 0; j < 11; j++)
                {
                    var child = enemys[i][j];
                    if (child != null)
                    {
                        TiggerBox t = child.GetComponent<TiggerBox>();
                        if (t != null && t.isTrigger)
                        {
                            enemys[i][j] = null;
                        }
                        else
                        {
                            ZhangAiWu zwz = child.GetComponent<ZhangAiWu>();
                            if (zwz && zwz.GetRecive())
                            {
                                enemys[i][j] = null;
                            }
                            else
                            {
                                // RecycleObj files the block under its name, which initData set to
                                // the prefab path used as the pool key.
                                EnemyPool.GetInstance().RecycleObj(child);
                                enemys[i][j] = null;
                            }
                        }
        
                    }
                }//end 
            }
        }
        void initData(int index)
        {


            // Clears the old grid before the array is replaced, so its blocks return to the pool
            // instead of being lost with the array.
            RemoveAllChild();
            var data = ModuleManger.Module<EnemyBoxModule>().loadGameConfigJson(index);
            // On a missing config the old array is kept, with its cells already nulled by
            // RemoveAllChild.
            if (data != null)
            {
                // A fresh 25 x 11 array per level; every cell starts null.
                enemys = new GameObject[maxLine][];
                for (int i = 0; i < maxLine; i++)
                {
                    enemys[i] = new GameObject[11];
                }
                // Offset between a block's config row and its grid row: config y lands in grid row
                // y + 5.
                int downLine = 6;
                _GameConfigData = data;
                foreach (var item in data.Stage)
                {
                    string strpath = string.Empty;

                    // Type 3 entries reuse Type1 prefabs picked by typeID modulo 5, e.g. typeID 7
                    // gives Prefabs/Type1/type_1_2, so their names contain type_1 and they pass
                    // every type_1 name check in this class.
                    if (item.type == 3)
                    {
                        int k = item.typeID % 5;
                        strpath = "Prefabs/Type" + 1 + "/type_" + 1 + "_" + k;
                    }
                    else
                    {
                        strpath = "Prefabs/Type" + item.type + "/type_" + item.type + "_" + item.typeID;
                    }
                    if (item.type == 2 && item.typeID == 9)
                    {
                        Debug.Log("dd");
                    }
                    // The path serves as both pool key and prefab path.
                    GameObject enemy = EnemyPool.GetInstance().GetObj(strpath,strpath);
                    if (enemy)
                    {
                        // The name must stay equal to the pool key for RecycleObj, and the type_1
                        // / type_2_4 / type_1_6 substring checks elsewhere read it.
                        enemy.name = strpath;
                        // Config IDs are 1-based and run 11 per row from the top: ID 13 gives id
                        // 12, y 17, x 2, local position (-256, 1088), grid row 22, column 1.
                        int id = item.ID - 1;
                        int y = 18 - id / 11;
                        int x = id % 11 + 1;
                        enemy.transform.SetParent(gameObject.transform);
                        enemy.transform.localScale = Vector3.one;
                        float fx = (-6 + x) * 64;
                        Vector3 localpos = new Vector3(fx, y * 64, 0);
                        enemy.transform.localPosition = localpos;

                        // Types 1 and 3 carry a number, set on both itemMake and ZhangAiWu.
                        if (item.type == 1 || item.type == 3)
                        {
                            enemy.GetComponent<itemMake>().setNum(item.num);
                            enemy.GetComponent<itemMake>().initData(item.type, item.typeID);
                            enemy.GetComponent<ZhangAiWu>().setNum(item.num);
                            enemy.GetComponent<ZhangAiWu>().OnReciev();
                        }
                        if (item.type == 3)
                        {
                            enemy.GetComponent<itemMake>().ResetImage();
                        }
                        // Type 2 entries with typeID 2, 3, 5 or 1 restart their own component;
                        // other type 2 typeIDs get no restart call.
                        if (item.type == 2)
                        {
                            if (item.typeID == 2)
                            {
                                enemy.GetComponent<SheXianV>().OnRestart();
                            }
                            else if (item.typeID == 3)
                            {
                                enemy.GetComponent<SheXianH>().OnRestart();
                            }
                            else if (item.typeID == 5)
                            {
                                enemy.GetComponent<SheXianX>().OnRestart();

                            }
                            else if (item.typeID == 1)
                            {
                                enemy.GetComponent<Fangshe>().OnRestart();

                            }

                        }
                        // EnemyArray gets 0-based column and row in config space (1 and 16 for ID
                        // 13), which differ from the grid row by downLine.
                        enemy.GetComponent<EnemyArray>().setDate(x - 1, y - 1, localpos);
                        enemys[downLine + y - 1][x - 1] = enemy;
                        // Placed blocks start hidden; showEnemy activates those in visible rows.
                        enemy.SetActive(false);
                        if (item.type == 1)
                        {
                            // For type 1 typeIDs 5, 7 and 10 the lock is made changeable, typeID 7
                            // also gets SetJiaJian, and the stored open state is the inverse of
                            // bOpen; showEnemy calls OnChangeState before reading it.
                            if (item.typeID == 5 || item.typeID == 7 || item.typeID == 10)
                            {
                                LockLock ll = enemy.GetComponent<LockLock>();
                                ll.SetCanChange(true);
                                if (item.typeID == 7)
                                    ll.SetJiaJian(true);
                                ll.SetOpen(!item.bOpen);
                            }
                        }


                    }

                }
            }
            showEnemy();
        }
        /// <summary>
        /// Brings every cell in line with endL: visible rows are activated, have effects reset,
        /// lose received or triggered blocks and refresh lock state; hidden rows are deactivated
        /// and reset. Lock state passes through OnChangeState on every call, so once per shot from
        /// the second on.
        /// </summary>
        void showEnemy()
        {
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            child.SetActive(true);
                            ZhangAiWu zwz = child.GetComponent<ZhangAiWu>();
                            if (zwz)
                            {
                                //还原状态
                                zwz.ResetEffect();
                                // Received blocks are deactivated and dropped without recycling,
                                // and continue skips the lock step for them.
                                if (zwz.GetRecive())
                                {
                                    child.SetActive(false);
                                    enemys[i][j] = null;
                                    continue;
                                }
                            }
                            TiggerBox t = child.GetComponent<TiggerBox>();
                            if (t != null && t.isTrigger)
                            {
                                enemys[i][j] = null;
                                child.SetActive(false);
                            }
                            else
                            {
                                // ZhangAiWu's open or closed state follows LockLock after
                                // OnChangeState; blocks without ZhangAiWu only change the lock.
                                LockLock ll = child.GetComponent<LockLock>();
                                if (ll)
                                {
                                    ll.OnChangeState();
                                    if (zwz)
                                    {
                                        if (ll.GetOpen())
                                        {
                                            zwz.OpenState();
                                        }
                                        else
                                        {
                                            zwz.CloseState();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Rows at or above endL stay inactive but keep their grid cells, so
                    // downOneLine can bring them down later.
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            child.SetActive(false);
                            //还原状态
                            ZhangAiWu zwz = child.GetComponent<ZhangAiWu>();
                            if (zwz)
                            {
                                zwz.ResetEffect();
                            }
                        }
                    }
                }
            }

        }
        /// <summary>
        /// The first GAME_SHOOP_START after onShowEvent only counts; from the second on, rows 0 to
        /// 11 are shown and the grid drops one row.
        /// </summary>
        void setCanShoting()
        {
            curShotTimes++;
            if (curShotTimes >= 2)
            {
                // Showing before dropping means row 11 is already active when downOneLine decides
                // what to hide at endL - 1.
                endL = 12;
                showEnemy();
                downOneLine();
            }
        }
        /// <summary>
        /// Scans rows bottom-up so a block moved into row i - 1 is not visited again in the same
        /// call, limiting each block to one row; because the row below was already processed, a gap
        /// opened there lets the block above follow in the same pass.
        /// </summary>
        void downOneLine()
        {
            bool isFuhuo = false;
            bool isShowDanger = false;
            Vector3 targetpos = new Vector3();
            for (int i = 0; i < maxLine; i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    var child = enemys[i][j];
                    if (child != null)
                    {
                        // Blocks in hidden rows always try to move; visible blocks whose name
                        // contains type_2_4 or type_1_6 stay fixed.
                        if (i >= endL || (!child.name.Contains("type_2_4") && !child.name.Contains("type_1_6")))
                        {
                            // A blocked block stays put; if it sits in the top visible row (endL -
                            // 1) it is hidden instead.
                            if (!isEmpty(i - 1, j))
                            {
                                if (i == endL - 1)
                                {
                                    child.SetActive(false);
                                }

                            }
                            else
                            {
                                // The step is taken from EnemyArray's aim position rather than the
                                // transform, and the new position is written back to both.
                                float y = child.GetComponent<EnemyArray>().GetAimPos().y;
                                targetpos = new Vector3(child.transform.localPosition.x, y - 64, 0);
                                child.transform.localPosition = targetpos;
                                child.GetComponent<EnemyArray>().SetAimPos(targetpos);
                                // Two thresholds: reaching -384 shows the danger warning, reaching
                                // -448 sends GAME_OVER_DAOJU. A block moving from -320 to -384
                                // only shows danger; its next drop to -448 sends the end event.
                                if (child.transform.localPosition.y <= -384)
                                {
                                    isShowDanger = true;
                                }
                                if (child.transform.localPosition.y <= -448)
                                {
                                    isFuhuo = true;
                                }

                                // Row 0 blocks move down on screen but stay in grid row 0, since
                                // isEmpty treats row -1 as free.
                                if (i != 0)
                                {

                                    enemys[i - 1][j] = child;
                                    enemys[i][j] = null;
                                }
                            }
                        }
                    }//end
                }
            }//end
            // The end event takes priority over danger and returns before OnSkillEnd, so no win
            // check is queued for this drop.
            if (isFuhuo)
            {
                gdk_game_manager.PlaySound(AudioID.fuhuo);
                gdk_game_manager.DispachEvent(EventID.GAME_OVER_DAOJU);
                return;
            }
            else if (isShowDanger)
            {
                gdk_game_manager.PlaySound(AudioID.danger);
                gdk_game_manager.DispachEvent(EventID.SHOW_PLAY_DANGER);
                
            }
            else
            {
                gdk_game_manager.DispachEvent(EventID.HIDE_PLAY_DANGER);
            }
            OnSkillEnd();
        }
        /// <summary>
        /// Negative rows count as empty so the bottom row can always drop; row must be below
        /// maxLine.
        /// </summary>
        bool isEmpty(int row, int col)
        {
            if (row < 0)
                return true;
            bool isEmpty = false;
            if (enemys[row][col] == null)
            {
                isEmpty = true;
            }
            return isEmpty;
        }
        /// <summary>
        /// False while any active descendant (GetComponentsInChildren skips inactive ones by
        /// default) has a name containing type_1 or type_3, which also covers type 3 blocks through
        /// their type_1 names; blocks in hidden rows are left to checkMore.
        /// </summary>
        bool checkOver()
        {
            RectTransform[] children = gameObject.GetComponentsInChildren<RectTransform>();
            bool isEmpty = false;
            foreach (RectTransform item in children)
            {
                if (item.name.Contains("type_1"))
                {
                    return isEmpty;
                }
                if (item.name.Contains("type_3"))
                {
                    return isEmpty;
                }
            }
            return true;

        }
        /// <summary>
        /// True when any block still waits in a hidden row (index at or above endL), which holds
        /// back the win even when the visible part is clear.
        /// </summary>
        bool checkMore()
        {
            bool isEmpty = false;
            for (int i = 0; i < maxLine; i++)
            {
                if (i >= endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        if (enemys[i][j] != null)
                        {
                            return true;
                        }
                    }
                }
            }
            return isEmpty;

        }
        /// <summary>
        /// Dispatches by data.type: 0 hits a column, 1 a row, 2 both, 3 a bomb around (row, col);
        /// other values do nothing. Each case touches visible rows only.
        /// </summary>
        void onElimate(EnemyData data)
        {
            if (data.type == 0)
            {
                onElimateV(data.col);
                Vector3 startpos = new Vector3(data.pos.x, 0, 0);
                gdk_game_manager.PlaySheXianSound();
            }
            else if (data.type == 1)
            {
                onElimateH(data.row);
                Vector3 startpos = new Vector3(0, data.pos.y, 0);
                gdk_game_manager.PlaySheXianSound();
            }
            else if (data.type == 2)
            {
                onElimateVH(data.row, data.col);
                Vector3 starposH = new Vector3(0, data.pos.y, 0);
                Vector3 starposV = new Vector3(data.pos.x, 0, 0);
                gdk_game_manager.PlaySheXianSound();
            }
            else if (data.type == 3)
            {
                onBomb(data.row, data.col);
                gdk_game_manager.PlaySound(AudioID.bomb);
            }

        }
        /// <summary>
        /// Hits once every visible type_1 / type_3 block whose EnemyArray column equals col; other
        /// blocks in that column are untouched.
        /// </summary>
        void onElimateV(int col)//消除列
        {
            for (int i = 0; i < maxLine; i++)
            {

                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            if (child.GetComponent<EnemyArray>().getCol() == col)
                            {
                                if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                                {
                                    child.GetComponent<ZhangAiWu>().OnHitOnce();

                                }

                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Scans grid rows bottom-up and stops after the first one holding any block whose
        /// EnemyArray row equals row, so only the lowest matching grid row is hit; matches with
        /// other names also set isget.
        /// </summary>
        void onElimateH(int row)//消除行
        {
            bool isget = false;
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            if (child.GetComponent<EnemyArray>().getRow() == row)
                            {
                                isget = true;
                                if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                                {
                                    child.GetComponent<ZhangAiWu>().OnHitOnce();
                                }
                            }
                        }
                    }//end for j
                    if (isget)
                    {
                        break;
                    }
                }
            }//end for i
        }
        void onElimateVH(int row, int col)
        {
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            int getc = child.GetComponent<EnemyArray>().getCol();
                            int getr = child.GetComponent<EnemyArray>().getRow();
                            if (getc == col || getr == row)
                            {
                                if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                                {
                                    child.GetComponent<ZhangAiWu>().OnHitOnce();
                                }
                            }
                        }
                    }
                }
            }//end for i
        }
        /// <summary>
        /// Bombs the eight cells around (row, col) but not the centre: col ± 1 with rows row - 1 to
        /// row + 1, and col itself with rows row ± 1. For row 5, col 4 that is (4..6, 3), (4..6,
        /// 5), (4, 4) and (6, 4).
        /// </summary>
        void onBomb(int row, int col)
        {
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                            {
                                int getc = child.GetComponent<EnemyArray>().getCol();
                                int getr = child.GetComponent<EnemyArray>().getRow();
                                if (getc == col + 1)
                                {
                                    if (getr == row - 1 || getr == row + 1 || getr == row)
                                    {
                                        child.GetComponent<ZhangAiWu>().OnBomb();
                                        continue;
                                    }
                                }
                                if (getc == col)
                                {
                                    if (getr == row - 1 || getr == row + 1)
                                    {
                                        child.GetComponent<ZhangAiWu>().OnBomb();
                                        continue;
                                    }
                                }
                                if (getc == col - 1)
                                {
                                    if (getr == row - 1 || getr == row + 1 || getr == row)
                                    {
                                        child.GetComponent<ZhangAiWu>().OnBomb();
                                    }
                                }

                            }
                        }

                    }
                }
            }//end for i
        }

        /// <summary>
        /// Starts at the lowest visible grid row holding any block; num then counts each later
        /// visible row and the loop breaks once it passes 3, so the first occupied row and the
        /// three grid rows above it, empty ones included, are bombed.
        /// </summary>
        void onElimateBottomWith3()//底下三行闪烁一下，最后消失
        {
            bool isOn = false;
            int num = 0;
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    if (isOn)
                    {
                        num++;
                        if (num > 3)
                        {
                            break;
                        }
                    }
                    Debug.Log("Num:" + num);
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {

                            if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                            {
                                child.GetComponent<ZhangAiWu>().OnBomb();
                            }
                            isOn = true;
                        }
                    }
                }
            }//end for i
            hideDanger();
            OnSkillEnd();
        }
        /// <summary>
        /// Bombs only the lowest visible grid row that holds any block, then returns; an empty
        /// visible area still hides danger and queues the win check.
        /// </summary>
        void onElimateBottom()
        {
            bool isget = false;
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {

                        var child = enemys[i][j];
                        if (child != null)
                        {

                            if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                            {
                                child.GetComponent<ZhangAiWu>().OnBomb();
                            }
                            isget = true;
                        }
                    }
                    if (isget)
                    {
                        hideDanger();

                        OnSkillEnd();
                        return;
                    }
                }
            }
            hideDanger();
            OnSkillEnd();
        }
        public void hideDanger()
        {
            gdk_game_manager.DispachEvent(EventID.HIDE_PLAY_DANGER);
        }
        /// <summary>
        /// The tween's getter and setter do nothing, so it only serves as a 0.5 s timer; the win
        /// check runs in its OnComplete.
        /// </summary>
        public void OnSkillEnd()
        {
            DOTween.To(() => { return 1; }, value => { }, 0, 0.5f).OnComplete(() =>
            {
                // Several effects can queue overlapping checks; isGameEnd limits GAME_WIN to one
                // dispatch.
                if (checkOver() && !checkMore() && !isGameEnd)
                {
                    isGameEnd = true;
                    gdk_game_manager.DispachEvent(EventID.GAME_WIN);
                }

            });

        }
        /// <summary>
        /// Calls OnHitTweenty on every visible type_1 / type_3 block, then queues the win check.
        /// </summary>
        void onElimateTweenty()//上半屏幕顿一顿
        {
            gdk_game_manager.PlaySound(AudioID.dizhen);
            for (int i = 0; i < maxLine; i++)
            {
                if (i < endL)
                {
                    for (int j = 0; j < 11; j++)
                    {
                        var child = enemys[i][j];
                        if (child != null)
                        {
                            if (child.name.Contains("type_1") || child.name.Contains("type_3"))
                            {
                                child.GetComponent<ZhangAiWu>().OnHitTweenty();
                            }
                        }
                    }
                }
            }//end for i
            OnSkillEnd();

        }
        /// <summary>
        /// Loads a new effect on each call, places it at pos in this object's space and deactivates
        /// it, without destroying it, once the tanqiu_zhixian state has finished.
        /// </summary>
        public void AddSheXianH(Vector2 pos)//添加横线
        {
            string path = "Prefabs/effect/zhixian_heng";
            GameObject effect = gdk_game_manager.loadPrefab(path);
            if (effect)
            {
                effect.transform.SetParent(gameObject.transform);
                effect.transform.localScale = Vector3.one;
                effect.transform.localPosition = pos;
                StartCoroutine(YieldAniFinish(effect.GetComponent<Animator>(), "tanqiu_zhixian", () =>
                {
                    effect.SetActive(false);
                }));
            }
        }
        public void AddSheXianV(Vector2 pos)//添加竖线
        {
            string path = "Prefabs/effect/zhixian_shu";
            GameObject effect = gdk_game_manager.loadPrefab(path);
            if (effect)
            {
                effect.transform.SetParent(gameObject.transform);
                // The vertical effect is stretched 1.34 times along y.
                effect.transform.localScale = new Vector3(1, 1.34f, 1);
                effect.transform.localPosition = pos;
                StartCoroutine(YieldAniFinish(effect.GetComponent<Animator>(), "tanqiu_zhixian", () =>
                {
                    effect.SetActive(false);
                }));
            }
        }

        /// <summary>
        /// 添加门的特效
        /// </summary>
        /// <param name="itemfather"></param>
        public void AddMen(GameObject itemfather)//添加门
        {
            GameObject effect = gdk_game_manager.loadPrefab("Prefabs/effect/tanqiu_men01_he");
            if (effect)
            {
                effect.transform.SetParent(itemfather.transform);
                effect.transform.localScale = Vector3.one;
            }
        }
        /// <summary>
        /// 等待动画结束事件
        /// </summary>
        /// <param name="ani"></param>
        /// <param name="aniName"></param>
        /// <returns></returns>
        public IEnumerator YieldAniFinish(Animator ani, string aniName, UnityAction action)
        {
            // Waits one frame per check; while the layer-0 state is not aniName or its
            // normalizedTime is at most 1, a new coroutine repeats the check the next frame, so
            // polling continues for as long as that state is not reached and finished.
            yield return null;
            AnimatorStateInfo State = ani.GetCurrentAnimatorStateInfo(0);
            if (State.IsName(aniName) && State.normalizedTime > 1.0f)
            {
                action.Invoke();
            }
            else
            {
                StartCoroutine(YieldAniFinish(ani, aniName, action));
            }
        }
        /// <summary>
        /// Unlike the hit methods, applies SetEffectTwo to every block in the grid, hidden rows
        /// included.
        /// </summary>
        public void onEffectTwo()//分行重新设状态
        {
            for (int i = 0; i < maxLine; i++)
            {
                for (int j = 0; j < 11; j++)
                {
                    var child = enemys[i][j];
                    if (child != null)
                    {

                        ZhangAiWu zw = child.GetComponent<ZhangAiWu>();
                        if (zw)
                        {
                            zw.SetEffectTwo();
                        }
                    }
                }
            }

        }
    }
}
