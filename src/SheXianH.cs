/*
 * Handles a horizontal line item in the enemy grid. On its first 2D trigger entry, it dispatches
 * GAME_DAOJU_SHEXIAN with type 1 and its grid row and column, then plays a horizontal line effect.
 * Effects are pooled in lineItems: a finished clip hides its effect and returns the animator to
 * the list, and a prefab is loaded only when the list is empty. The trigger's isTrigger flag and
 * isRecive together make the next GAME_SHOOP_START recycle the object into EnemyPool once, until
 * OnRestart clears both flags.
 */
using Assets.Scripts.GDK;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

// 横着
public class SheXianH : gdk_base_UI
{
    public TiggerBox trigger;

    /// <summary>
    /// Set when the object is recycled; it blocks further trigger handling and a second recycle
    /// until OnRestart clears it.
    /// </summary>
    private bool isRecive = false;

    private GameObject lineItem;

    private int playTimes = 0;

    /// <summary>
    /// Idle effect animators, reused oldest first; an animator leaves the list while it plays and
    /// rejoins when its clip ends.
    /// </summary>
    List<Animator> lineItems;


    /// <summary>
    /// Registers the shot-start handler; UnLoad removes the same delegate, so a detached object
    /// stops recycling itself.
    /// </summary>
    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, OnShotStart);

    }


    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, OnShotStart);


    }
    public override void OnStart()
    {
        

       lineItems= new List<Animator>();

    }

    /// <summary>
    /// Re-arms a pooled object so it can be hit and recycled again.
    /// </summary>
    public void OnRestart()
    {
        trigger.isTrigger = false;
        isRecive = false;
    }

    /// <summary>
    /// Clearing isTrigger and setting isRecive before recycling makes a later shot event skip this
    /// object.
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


    private void OnTriggerEnter2D(Collider2D other)
    {
      
        if (isRecive == false)
        {
            trigger.isTrigger = true;


            // Grid coordinates come from the EnemyArray on the same object; type 1 is what this
            // horizontal item sends.
            int col = GetComponent<EnemyArray>().getCol();
            int row = GetComponent<EnemyArray>().getRow();


            EnemyData data = new EnemyData();

            data.type = 1;
            data.row = row;
            data.col = col;


            gdk_game_manager.DispachEvent<EnemyData>(EventID.GAME_DAOJU_SHEXIAN, data);


            //播放动画
            if (lineItems.Count != 0)
            {
                // Reuse path: the effect is placed at minus this object's local x, e.g. local x
                // 120 gives -120, so it lands at x 0 in the parent's space at unit scale; Play
                // restarts the clip at time 0.
                Animator ani = UnUsedToUsed();
                ani.gameObject.SetActive(true);
                ani.transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);
                ani.Play("tanqiu_zhixian", 0, 0);

                StartCoroutine(YieldAniFinish(ani, "tanqiu_zhixian", delegate ()
                {
                    ani.gameObject.SetActive(false);
                    lineItems.Add(ani);
                }));
            }
            else
            {
                // With no idle animator, a new prefab is loaded; it plays its default clip and
                // joins lineItems when that clip finishes, so the returned animator is not needed
                // here.
                AddAnimator();
            }


        }

    }

    /// <summary>
    /// Loads the prefab from Prefabs/effect/, parents it here at unit scale with the same x offset
    /// as the reuse path, and waits for the clip before hiding the item. If loading yields nothing,
    /// it returns null and starts no coroutine.
    /// </summary>
    public GameObject AddOpenClose(string filename)   //横着
    {

        string path = "Prefabs/effect/" + filename;
        GameObject item =gdk_game_manager.loadPrefab(path);

        if (item)
        {
            item.transform.SetParent(transform);
            item.transform.localScale = new Vector3(1, 1, 1);
            item.transform.localPosition = new Vector3(-transform.localPosition.x, 0, 0);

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
    /// Polls once per frame. After one yield, it checks the base layer's current state: if that
    /// state is aniName and normalizedTime is past 1 (one full play, e.g. 1.02), the action runs.
    /// Otherwise it starts a fresh coroutine for the next frame instead of looping.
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
    /// Removes and returns the oldest idle animator; callers check the count first, since index 0
    /// on an empty list throws.
    /// </summary>
    public Animator UnUsedToUsed()
    {
        Animator ani = lineItems[0];     
        lineItems.RemoveAt(0);
        return ani;
    }

    /// <summary>
    /// Returns an idle animator if there is one, otherwise the animator of a newly loaded prefab;
    /// if loading returns null, the GetComponent call on it throws.
    /// </summary>
    public Animator AddAnimator()
    {

        // An idle line is handed out without being played or shown.
        if (lineItems.Count != 0)
        {
            Animator ani1 = UnUsedToUsed();
            return ani1;
        }
        else
        {

            // A new line joins the idle list when its clip finishes.
            Animator ani = AddOpenClose("zhixian_heng").GetComponent<Animator>();
            return ani;
        }

    }
}
