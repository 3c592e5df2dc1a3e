/*
 * Handles pointer input on a slider part: releasing the pointer calls SliderBoxModule.touchCancel,
 * which broadcasts the shot. Press and enter events are received but do nothing.
 */
using Assets.Scripts.GDK;
using GDK;
using UnityEngine.EventSystems;
public class SliderPoint : gdk_base_UI, IPointerEnterHandler, IEventSystemHandler, IPointerDownHandler, IPointerUpHandler
{
	public string strKey;

	void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
	{
	}

	void IPointerEnterHandler.OnPointerEnter(PointerEventData eventData)
	{
	}

	void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
	{
		ModuleManger.Module<SliderBoxModule>().touchCancel(base.gameObject);
	}
}
