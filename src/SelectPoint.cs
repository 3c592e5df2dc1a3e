/*
 * Forwards pointer presses, pointer entries and releases on this object to the MuzzuleBoxModule as
 * touch start, move and cancel. It passes its own GameObject each time, so the module can tell
 * which point was touched.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectPoint : gdk_base_UI, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler
{

   
    /// <summary>
    /// A public key string set on each point; no handler in this class reads it.
    /// </summary>
    public string strKey;


    public void OnPointerDown(PointerEventData eventData)
    {
        ModuleManger.Module<MuzzuleBoxModule>().touchStart(this.gameObject);


    }

    public void OnPointerEnter(PointerEventData eventData)
    {
        ModuleManger.Module<MuzzuleBoxModule>().touchMove(this.gameObject);

    }

    public void OnPointerUp(PointerEventData eventData)
    {

        ModuleManger.Module<MuzzuleBoxModule>().touchCancel(this.gameObject);

     }
}
