/*
 * Shows a timed guide step. OnStart attaches a guide alert at once, then hides the view for one
 * second before showing it and moving the arrow in from 50 units to the left.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class AddBonusGuide : BaseGuideLayer
{
    public RectTransform arrow;
    public override void OnStart()
    {

        bindItemTouch();

        view.gameObject.SetActive(false);
        gdk_runTime.setTimeOut(()=> {

            view.gameObject.SetActive(true);
            showBtns();

        },1.0f);
    }

    void showBtns()
    {
        Vector3 editPos = arrow.localPosition;
        arrowMove(arrow, editPos - new Vector3(50,0,0), editPos);
    }


    void bindItemTouch( )
    {
        GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
        // When the alert's callback fires, the guide destroys itself after 0.1 seconds and invokes
        // the inherited callback.
        guideAlert.GetComponent<GuideAlert>().OnData(5, () =>
        {
            GameObject.Destroy(gameObject, 0.1f);
            callback?.Invoke();
        });
        guideAlert.transform.SetParent(box);

    }

}
