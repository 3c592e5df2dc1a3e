/*
 * Makes a guide item report pointer events to SelectGuideModule: a press may start a drag,
 * entering may select the item, and release ends the drag. OnLoad caches the text of the item's
 * textStr child as strKey.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.EventSystems;


public class SelectGuideItem : gdk_base_UI, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{
    public string strKey;
    public override void OnLoad()
    {
        strKey = gdk_utils.FindChild(gameObject.transform, "textStr").GetComponent<UnityEngine.UI.Text>().text;
    }


    public void OnPointerDown(PointerEventData eventData)
    {
        GDK.ModuleManger.Module<SelectGuideModule>().touchStart(this.gameObject);
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        GDK.ModuleManger.Module<SelectGuideModule>().touchMove(this.gameObject);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        GDK.ModuleManger.Module<SelectGuideModule>().touchCancel(this.gameObject);
    }
}
