/*
 * Adds five block prefabs under this object on DOWNMENUE_ADDIRON5, and destroys all children when
 * GAME_SHOOP_START fires.
 */
using DG.Tweening;
using UnityEngine;
using Assets.Scripts.GDK;

public class BottomIronBox : gdk_base_UI
{
    public override void OnLoad()
    {
        gdk_game_manager.AddEventListener(EventID.GAME_SHOOP_START, setCanShoting);
        gdk_game_manager.AddEventListener(EventID.DOWNMENUE_ADDIRON5, onAddIron);
    }

    public override void UnLoad()
    {
        gdk_game_manager.RemoveEventListener(EventID.GAME_SHOOP_START, setCanShoting);
        gdk_game_manager.RemoveEventListener(EventID.DOWNMENUE_ADDIRON5, onAddIron);
    }

    void onAddIron()
    {
        Vector2 pos = GDK.ModuleManger.Module<BallFindWayModule>().getShootPos();
        bool isLeft = true;
        // A shoot position left of 0 places the row from the right edge instead.
        if (pos.x < 0)
        {
            isLeft = false;
        }
        for (int x = 0; x < 5; x++)
        {
            GameObject go = gdk_game_manager.loadPrefab("Prefabs/Type"+ 2 + "/type_" + 2 + "_" + 4);
            go.transform.SetParent(gameObject.transform);
            go.transform.localScale = Vector3.one;
            if (isLeft)
                go.transform.localPosition = new Vector3(-360 + x * (60 + 1) + 31, 31, 0);
            else
                go.transform.localPosition = new Vector3(360 - x * (60 + 1) - 31, 31, 0);
        }
    }

    private void setCanShoting()
    {
        int childCount = transform.childCount;
        // Destroy is deferred to the end of the frame, so GetChild(i) stays valid while the loop
        // walks the children.
        for (int i = 0; i < childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
    }
}
