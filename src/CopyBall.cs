/*
 * Pickup ball. On its first trigger contact while the linked TiggerBox flag is clear, it plays a
 * sound and sets that flag. It then drops to local y -430, and after 1.1 s broadcasts
 * GAME_LIT_ADD_BALL with 1 and destroys itself. OnEnable clears both flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.GDK;

public class CopyBall : MonoBehaviour
{
    public TiggerBox trigger;

    private bool isRecive = false;

    public bool GetTrigger()
    {
        return trigger.isTrigger;
    }

    void OnEnable()
    {
        trigger.isTrigger = false;
        isRecive = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("Triger ");
        // Both the shared trigger flag and the local flag must be clear, so only one contact is
        // handled.
        if (!trigger.isTrigger && !isRecive)
        {
            isRecive = true;
            gdk_game_manager.PlaySound(AudioID.balladdone);
            trigger.isTrigger = true;
            Vector3 curLocalPos = gameObject.transform.localPosition;
            gameObject.transform.localPosition = new Vector3(curLocalPos.x, -430.0f, 0.0f);
            StartCoroutine(LineLaunch(gameObject.transform));
        }
    }

    IEnumerator LineLaunch(Transform other)
    {
        yield return new WaitForSeconds(1.1f);
        gdk_game_manager.DispachEvent<int>(EventID.GAME_LIT_ADD_BALL, 1);
        Destroy(this.gameObject);
    }
}
