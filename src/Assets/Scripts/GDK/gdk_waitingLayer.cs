/*
 * UI layer that pops items in and out by scale when they carry a gdk_dotween, taking the show and
 * hide eases from it. Items without one are shown or hidden directly by the base layer. The layer
 * also reports that it uses no mask.
 */
using UnityEngine;
using DG.Tweening;

public enum gdk_dotween_type
{
    TOP,
    LEFT,
    RIGHT,
    BOTTOM,
    CENTER
}

namespace Assets.Scripts.GDK
{
    public class gdk_waitingLayer : gdk_baseLayer<gdk_waitingLayer>
    {

        public override bool isMask()
        {
            return false;
        }

        public virtual void hideAll()
        {

        }
        public override void show(GameObject item)
        {
            gdk_dotween gdkTween = item.GetComponent<gdk_dotween>();
            if (gdkTween)
            {
                // base.show runs first so the item is visible while it grows from scale 0 to 1.
                base.show(item);
                item.transform.localScale = Vector3.zero;
                item.transform.DOScale(1, 0.2f)
                    .SetEase(gdkTween.getShowEase())
                    .OnComplete(() =>
                        {

                        });
            }
            else
            {
                base.show(item);
            }

        }
        public override void hide(GameObject item)
        {
            gdk_dotween gdkTween = item.GetComponent<gdk_dotween>();
            if (gdkTween)
            {

                item.transform.DOScale(0, 0.2f)
                .SetEase(gdkTween.getHideEase())
                .OnComplete(() =>
                {
                    // base.hide runs only in the tween's completion, so the item stays visible
                    // while it shrinks to zero over 0.2 seconds.
                    base.hide(item);
                });
            }
            else
                base.hide(item);
        }


    }
}
