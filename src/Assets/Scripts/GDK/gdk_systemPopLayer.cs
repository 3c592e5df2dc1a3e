/*
 * System popup layer: a layer without a mask (isMask returns false) that animates items carrying a
 * gdk_dotween component. Show adds the item and scales it from 0 to 1 over 0.2 s with the item's
 * show ease. Hide scales it to 0 and only then calls the base hide; items without the component go
 * straight to the base layer.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_systemPopLayer : gdk_baseLayer<gdk_systemPopLayer>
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
                base.show(item);

                // Starting from zero scale makes the grow begin from nothing on every show.
                item.transform.localScale = Vector3.zero;
                item.transform.DOScale(1, 0.2f).SetEase(gdkTween.getShowEase()).OnComplete(() =>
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
                // The item leaves the layer only when the shrink completes, 0.2 s after hide is
                // called.
                item.transform.DOScale(0, 0.2f).SetEase(gdkTween.getHideEase()).OnComplete(() =>
                {
                    base.hide(item);
                });
            }
            else
            {
                base.hide(item);
            }

        }
    }
}
