using UnityEngine;
using DG.Tweening;
using DG.Tweening.Plugins.Options;

/// <summary>
/// Block behaviour: every hit lowers the count in itemMake; at 0 it may explode, spawns a break
/// effect, is destroyed and awards score.
/// </summary>
public class ZhangAiWu : Assets.Scripts.GDK.gdk_base_UI
{
    public itemMake itemMakeObj;
    private int effectHitNum = 1;
    GameObject openObject = null;//开合门
    GameObject closeObject = null;//开合门
    GameObject dizhenGO = null;
    Bomb myBomb;
    LockLock curLock;
    private bool isRecive;
    public override void OnStart()
    {
        itemMakeObj = this.gameObject.GetComponent<itemMake>();
        myBomb = this.gameObject.GetComponent<Bomb>();
        curLock = this.gameObject.GetComponent<LockLock>();
        // isRecive guards cleanItem so the effect, bomb and score happen once per life; OnReciev
        // re-arms it when the block is reused.
        isRecive = false;
    }

    public void OnReciev()
    {
        isRecive = false;
    }

    public bool GetRecive()
    {
        return isRecive;
    }

    public void OnCollisionEnter2D(Collision2D c)
    {
        OnHitCount(1);
    }
    public void OnTriggerEnter2D(Collider2D other)
    {
        OnHitCount(1);
    }
    //设置障碍物的数值
    public void setNum(int count)
    {
        if (itemMakeObj)
        {
            itemMakeObj.setNum(count);
        }
    }
    /// <summary>
    /// 炸弹炸死
    /// </summary>
    public void OnBomb()
    {
        itemMakeObj = this.gameObject.GetComponent<itemMake>();//获取值
        // Hits for the full current count, so one blast always empties the block unless a lock
        // blocks or reverses it.
        OnHitCount(itemMakeObj.num);
    }

    /// <summary>
    /// 从顶点扫射子弹5*5
    /// </summary>
    public void OnHitOnce()
    {
        OnHitCount(1);
    }
    /// <summary>
    /// 地震（50，25，20）
    /// </summary>
    public void OnHitMore(int count)
    {
        OnHitCount(count);
    }

    public void OnHitTweenty()
    {
        itemMakeObj = this.gameObject.GetComponent<itemMake>();//获取值
        // Quake damage is a third of the count plus one. For example, num 20 takes 7.
        int damage = (itemMakeObj.num / 3) + 1;
        // The quake effect is made once per block and replayed after that.
        if (dizhenGO == null)
        {
            dizhenGO = AddOpenClose("dizhendaoju");

        }
        else
        {
            //地震 播放一下
            dizhenGO.GetComponentInChildren<ParticleSystem>().Play();
        }
        OnHitMore(damage);
    }
    /// <summary>
    /// 检测爆炸
    /// </summary>
    public void checkBomb()
    {
        if (myBomb)
        {
            myBomb.OnBomb();
        }
    }
    public int getType()
    {
        return GDK.ModuleManger.Module<BallBoxModule>().getTestType();
    }

    //挨打后掉血
    private void OnHitCount(int count)
    {
        Assets.Scripts.GDK.gdk_game_manager.PlayHitSound();
        itemMakeObj = this.gameObject.GetComponent<itemMake>();//获取值
        // effectHitNum is 1, or 2 after SetEffectTwo, and every hit is multiplied by it.
        int value = effectHitNum;
        if (curLock)
        {
            // A closed lock ignores the hit completely.
            if (!curLock.GetOpen())
            {
                return;
            }
            // When GetZheng is false the damage is negated, so hits raise the count instead.
            if (!curLock.GetZheng())
            {
                value = -value;
            }
        }
        int left = itemMakeObj.num - (value * count);
        // Clamped so the count never goes below 0.
        if (left < 0)
        {
            left = 0;
        }
        this.setNum(left);//设置障碍物的数值
        // Reads back through itemMake, so the check uses the value setNum stored. A block already
        // cleared this frame neither explodes nor scores again.
        if (itemMakeObj.num < 1 && !isRecive)
        {
            //爆炸
            checkBomb();
            cleanItem();//触发清除
            Assets.Scripts.GDK.gdk_game_manager.DispachEvent(EventID.GAME_SCORE_ADD);//发送加分事件
        }
    }
    //清除方块
    public void cleanItem()
    {
        if (isRecive == false)
        {
            isRecive = true;
            // The effect is placed before the block is destroyed, so it takes the block's last
            // position. A destroyed block is not put back in the pool.
            AddAnimator();
        }
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 清除方块加载碎片
    /// </summary>
    public void AddAnimator()
    {
        //新增破碎效果
        
        if (itemMakeObj.type == 1 && itemMakeObj.typeID == 1)
        {
            AddSui("sanjiao_suikuai01");
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 2)
        {
            AddSui("sanjiao_suikuai04");
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 3)
        {
            AddSui("sanjiao_suikuai02");
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 4)
        { 
            AddSui("sanjiao_suikuai03");
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 9)
        {
            AddSui("zhadanbaozha");
        }
        else
        { 
            AddSui("fangkuai");
        }

    }
    /// <summary>
    /// 设置伤害翻倍
    /// </summary>
    public void SetEffectTwo()
    {
        effectHitNum = 2;
    }

    /// <summary>
    /// 重置效果为正常
    /// </summary>
    public void ResetEffect()
    {
        effectHitNum = 1;
    }

    /// <summary>
    /// 添加动画效果
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public GameObject AddSui(string filename)
    {
        string path = "Prefabs/effect/" + filename;
        // The file name doubles as the pool key.
        GameObject suikuai = EnemyPool.GetInstance().GetObj(filename, path);
        Debug.Log(suikuai);
        if (suikuai)
        {
            suikuai.SetActive(true);
            // Parented to the block's parent, not the block, so it outlives the destroyed block.
            suikuai.transform.SetParent(this.transform.parent.transform);
            suikuai.transform.localScale = Vector3.one;
            suikuai.transform.localPosition = this.transform.localPosition;
            //添加执行结束
            Assets.Scripts.GDK.gdk_runTime.setTimeOut(() =>
            {
                Assets.Scripts.GDK.gdk_game_manager.log("回收资源!");
                if(suikuai!=null)
                    EnemyPool.GetInstance().RecycleObj(suikuai);
            }, 2f,suikuai);
        }
        return suikuai;
    }

    /// <summary>
    /// 添加开合的动画
    /// </summary>
    /// <param name="filename"></param>
    /// <returns></returns>
    public GameObject AddOpenClose(string filename)
    {
        string path = "Prefabs/effect/" + filename;
        GameObject kaihe = Assets.Scripts.GDK.gdk_game_manager.loadPrefab(path);
        if (kaihe)
        {
            // Door and quake visuals are children of the block and go away with it.
            kaihe.transform.SetParent(this.transform);
            kaihe.transform.localScale = Vector3.one;
            kaihe.transform.localPosition = Vector3.zero;
        }
        return kaihe;
    }

    /// <summary>
    /// 改变方块的状态->开合
    /// </summary>
    public void OpenState()
    {
        itemMakeObj = this.gameObject.GetComponent<itemMake>();
        // typeID 5 makes its animator on first use, typeID 7 passes the call to itemMake, and
        // typeID 10 only spawns the open visual once.
        if (itemMakeObj.type == 1 && itemMakeObj.typeID == 5)
        {
            //开合挡板1
            if (openObject)
            {
                openObject.GetComponent<KaiheAnim>().OpenAnim();
            }
            else
            {
                openObject = AddOpenClose("KaiheAnimator");
                openObject.GetComponent<KaiheAnim>().OpenAnim();
            }
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 7)
        {
            //开合挡板2
            itemMakeObj.OpenState();
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 10)
        {
            //弹球门
            if (openObject == null)
            {
                openObject = AddOpenClose("tanqiu_men02_zhang");
            }
        }
    }
    /// <summary>
    /// 改变方块的状态->合
    /// </summary>
    public void CloseState()
    {
        itemMakeObj = this.gameObject.GetComponent<itemMake>();
        if (itemMakeObj.type == 1 && itemMakeObj.typeID == 5)
        {
            //开合挡板
            if (openObject)
            {
                openObject.GetComponent<KaiheAnim>().CloseAnim();
            }
            else
            {
                openObject = AddOpenClose("KaiheAnimator");
                openObject.GetComponent<KaiheAnim>().CloseAnim();
            }
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 7)
        {
            //开合挡板2
            itemMakeObj.CloseState();
        }else if (itemMakeObj.type == 1 && itemMakeObj.typeID == 10)
        {
            //弹球门
            if (closeObject == null)
            {
                closeObject = AddOpenClose("tanqiu_men02_he");
            }
        }
    }
}
