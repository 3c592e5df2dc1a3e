using Assets.Scripts.GDK;
using UnityEngine;


public class SelectGuideBox : gdk_base_UI
{
    /// <summary>
    /// OnGUI can run several times per frame, so the live line updates on each GUI event.
    /// </summary>
    private void OnGUI()
    {
        // The pointer in the canvas units of the box's parent, whatever the canvas's scale or place.
        Vector3 curPos = transform.parent.InverseTransformPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        // Lifts the line end by half the box height plus 80, so it sits above the finger.
        curPos.y += ((gameObject.GetComponent<RectTransform>().rect.size.y / 2) + 80);
        GDK.ModuleManger.Module<SelectGuideModule>().touchMove(curPos);
    }
}
