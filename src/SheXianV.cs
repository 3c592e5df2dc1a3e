/*
 * Handles a vertical line item in the enemy grid. Each 2D trigger entry dispatches
 * GAME_DAOJU_SHEXIAN with type 0, the item's grid row and column and its local position, then
 * plays a vertical line effect. Finished effects hide themselves and go back into lineItems for
 * reuse, so a prefab is loaded only when none is idle. After a hit, the next GAME_SHOOP_START
 * recycles the object into EnemyPool once, and OnRestart re-arms it.
 */
using Assets.Scripts.GDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SheXianV : gdk_base_UI
{
    public TiggerBox trigger;

    /// <summary>
    /// Set on recycling so later shot events skip this object; the trigger handler does not read
    /// it.
    /// </summary>
    private bool isRecive = false;

    private GameObject lineItem;
    /// <summary>
    /// Idle vertical effect animators, taken oldest first and re-added when their clip ends.
    /// </summary>
    List<Animator> lineItems;
    private int playTimes = 0;


    public override void OnLoad()
    {
        // The listener is removed in UnLoad with the same delegate, keeping registrations paired.
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }
    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }

    public override void OnStart()
    {
        lineItems = new List<Animator>();
    }

    /// <summary>
    /// Clears both flags so a reused pooled object can be hit and recycled again.
    /// </summary>
    public void OnRestart()
    {
        trigger.isTrigger = false;
        isRecive = false;
    }

    /// <summary>
    /// Only an object hit since the last shot, and not yet recycled, is returned to the pool, and
    /// only once.
    /// </summary>
    private void OnShotStart()
    {
        //模拟游戏消失然后回收
        if (trigger.isTrigger == true && isRecive == false)
        {
            trigger.isTrigger = false;
            isRecive = true;
            EnemyPool.GetInstance().RecycleObj(gameObject);
        }
    }
    /// <summary>
    /// No isRecive check guards this handler, so every entry marks the trigger, dispatches the
    /// event and plays an effect.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        trigger.isTrigger = true;

        int col = GetComponent<EnemyArray>().getCol();
        int row = GetComponent<EnemyArray>().getRow();


        EnemyData data = new EnemyData();

        // Type 0 identifies this vertical item to listeners of the event.
        data.type = 0;
        data.row = row;
        data.col = col;
        // This sender also includes its local position, which the type 1 and type 2 senders leave
        // unset.
        data.pos = transform.localPosition;




        gdk_game_manager.DispachEvent<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, data);

        //播放动画
        if (lineItems.Count != 0)
        {
            // Reuse path: the effect is placed at minus this object's local y, e.g. local y 80
            // gives -80, so it lands at y 0 in the parent's space at unit scale; the clip restarts
            // at time 0.
            Animator ani = UnUsedToUsed();
            ani.gameObject.SetActive(true);
            ani.transform.localPosition = new Vector3( 0,-transform.localPosition.y, 0);
            ani.Play("tanqiu_zhixian", 0, 0);

            StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate ()
            {
                ani.gameObject.SetActive(false);
                lineItems.Add(ani);
            }));
        }
        else
        {
            // A newly loaded effect plays its default clip and joins lineItems when done, so the
            // returned animator is ignored.
            AddAnimator();
        }


    }

    /// <summary>
    /// Loads the prefab from Prefabs/effect/, parents it here, stretches y by 1.34 and applies the
    /// same y offset as the reuse path. When the clip ends, the item is hidden and its animator
    /// added to lineItems. Returns null if nothing loads.
    /// </summary>
    public GameObject AddOpenClose(string filename)//竖
    {

        string path = "Prefabs/effect/" + filename;
        GameObject item = gdk_game_manager.loadPrefab(path);

        if (item)
        {
            item.transform.SetParent(transform);
            item.transform.localScale = new Vector3(1, 1.34f, 1);
            item.transform.localPosition = new Vector3(0, -transform.localPosition.y, 0);

            Animator ani = item.GetComponent<Animator>();
            StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate
            {

                item.SetActive(false);
                lineItems.Add(ani);

            }));
        }

        return item;

    }


    /// <summary>
    /// Checks once per frame whether the base layer is in aniName with normalizedTime past 1. It
    /// runs the action when that holds, and otherwise starts a new coroutine for the next frame.
    /// </summary>
    public IEnumerator YieldAniFinish(Animator ani, string aniName, UnityAction action)
    {
        yield return null;
        AnimatorStateInfo stateInfo = ani.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.IsName(aniName) && stateInfo.normalizedTime > 1.0f)
        {
            action();
        }
        else
        {
            StartCoroutine(YieldAniFinish(ani, aniName, action));
        }

    }

    /// <summary>
    /// Dequeues the oldest idle animator; the list must be non-empty or index 0 throws.
    /// </summary>
    public Animator UnUsedToUsed()
    {
        Animator ani = lineItems[0];
        lineItems.RemoveAt(0);
        return ani;
    }

    /// <summary>
    /// Hands out an idle animator if one exists, otherwise loads a vertical effect prefab; a null
    /// load makes GetComponent throw.
    /// </summary>
    public Animator AddAnimator()
    {

        if (lineItems.Count != 0)
        {
            Animator ani1 = UnUsedToUsed();
            return ani1;
        }
        else
        {

            // A fresh line is listed as idle when its clip ends.
            Animator ani = AddOpenClose("zhixian_shu").GetComponent<Animator>();
            return ani;
        }

    }
}
