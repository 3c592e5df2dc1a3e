/*
 * Handles a cross-shaped item in the enemy grid. Each 2D trigger entry dispatches
 * GAME_DAOJU_SHEXIAN with type 2 and the item's grid row and column, then plays both a vertical
 * and a horizontal line effect. Vertical effects are pooled in lineItems and horizontal ones in
 * lineHItems. Each finished clip hides its effect and returns the animator to its own list, so a
 * prefab is loaded only when that list is empty. After a hit, the next GAME_SHOOP_START recycles
 * the object into EnemyPool once, and OnRestart clears the flags for reuse.
 */
using Assets.Scripts.GDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class SheXianX : gdk_base_UI
{
    public TiggerBox trigger;

    private bool isRecive = false;

    private GameObject lineItem;

    private int playTimes = 0;

    /// <summary>
    /// Idle vertical effect animators, filled by AddOpenClose and by the vertical reuse path.
    /// </summary>
    List<Animator> lineItems;
    /// <summary>
    /// Idle horizontal effect animators, kept apart because the two effects use different prefabs,
    /// scales and offsets.
    /// </summary>
    List<Animator> lineHItems;


    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }
    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, OnShotStart);
    }
    /// <summary>
    /// Clears both flags so a pooled object can be hit and recycled again.
    /// </summary>
    public void OnRestart()
    {
        trigger.isTrigger = false;
        isRecive = false;
    }

    /// <summary>
    /// Both lists must exist before the first trigger entry, because OnTriggerEnter2D reads their
    /// counts.
    /// </summary>
    public override void OnStart()
    {
        lineItems = new List<Animator>();
        lineHItems = new List<Animator>();
    }

    /// <summary>
    /// Recycles only an object that was hit and not yet recycled; clearing isTrigger first makes
    /// later shot events skip it.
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
    /// No isRecive check guards this handler; every entry dispatches and plays both effects.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other)
    {
        trigger.isTrigger = true;

        int col = GetComponent<EnemyArray>().getCol();
        int row = GetComponent<EnemyArray>().getRow();


        EnemyData data = new EnemyData();

        // Type 2 identifies this cross item to listeners of the event; no position is sent.
        data.type = 2;
        data.row = row;
        data.col = col;



        gdk_game_manager.DispachEvent<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, data);


        // Vertical reuse: placed at minus this object's local y (local y 80 gives -80) and
        // restarted at time 0.
        if (lineItems.Count != 0)
        {
            Animator ani = UnUsedToUsed();
            ani.gameObject.SetActive(true);
            ani.transform.localPosition = new Vector3(0, -transform.localPosition.y, 0);
            ani.Play("tanqiu_zhixian", 0, 0);

            StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate ()
            {
                ani.gameObject.SetActive(false);
                lineItems.Add(ani);
            }));
        }
        else
        {
            AddAnimator();
        }


        // The horizontal effect is handled on its own, so one list can reuse an animator while the
        // other loads a new prefab.
        if (lineHItems.Count != 0)
        {
            Animator ani = UnHUsedToUsed();
            ani.gameObject.SetActive(true);
            // Offset by minus this object's local x, e.g. local x 120 gives -120, to sit at x 0 in
            // the parent's space.
            ani.transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
            ani.Play("tanqiu_zhixian", 0, 0);

            StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate ()
            {
                ani.gameObject.SetActive(false);
                lineHItems.Add(ani);
            }));
        }
        else
        {
            AddHAnimator();
        }

    }

    /// <summary>
    /// Loads a vertical effect, stretches y by 1.34, applies the y offset, and sends the animator
    /// to lineItems once its clip finishes; returns null if nothing loads.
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
    /// Loads a horizontal effect at unit scale with the x offset, and sends its animator to
    /// lineHItems once its clip finishes; returns null if nothing loads.
    /// </summary>
    public GameObject AddHOpenClose(string filename)  //横着
    {

        string path = "Prefabs/effect/" + filename;
        GameObject item = gdk_game_manager.loadPrefab(path);

        if (item)
        {
            item.transform.SetParent(transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);

            Animator ani = item.GetComponent<Animator>();
            StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate
            {
                item.SetActive(false);
                lineHItems.Add(ani);

            }));
        }

        return item;

    }


    /// <summary>
    /// Polls each frame until the base layer is in aniName with normalizedTime past 1, then runs
    /// the action; each retry starts a new coroutine.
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
    /// Dequeues the oldest idle vertical animator; it throws on an empty list, so callers check the
    /// count first.
    /// </summary>
    public Animator UnUsedToUsed()
    {
        Animator ani = lineItems[0];      
        lineItems.RemoveAt(0);       
        return ani;
    }

    /// <summary>
    /// Returns an idle vertical animator, or loads a "zhixian_shu" effect; if the load returns
    /// null, GetComponent throws.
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

            Animator ani = AddOpenClose("zhixian_shu").GetComponent<Animator>();
            return ani;
        }

    }
    /// <summary>
    /// Dequeues the oldest idle horizontal animator, with the same empty-list rule as the vertical
    /// pool.
    /// </summary>
    public Animator UnHUsedToUsed()
    {
        Animator ani = lineHItems[0];
        lineHItems.RemoveAt(0);
        return ani;
    }

    /// <summary>
    /// Returns an idle horizontal animator, or loads a "zhixian_heng" effect whose animator later
    /// joins lineHItems.
    /// </summary>
    public Animator AddHAnimator()
    {

        if (lineHItems.Count != 0)
        {
            Animator ani1 = UnHUsedToUsed();
            return ani1;
        }
        else
        {

            Animator ani = AddHOpenClose("zhixian_heng").GetComponent<Animator>();
            return ani;
        }

    }
}
