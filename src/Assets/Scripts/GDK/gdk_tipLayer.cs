/*
 * Tip layer: a layer without a mask (isMask returns false) that pops items carrying a gdk_dotween
 * component. Show adds the item and scales it up from zero over 0.2 s. Hide shrinks it to zero
 * over 0.2 s and then hands it to the base hide. Items without the component are shown or hidden
 * at once.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_tipLayer : gdk_baseLayer<gdk_tipLayer>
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

                // Resetting to zero scale lets each show start its 0.2 s grow from nothing.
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
                // The base hide runs in the tween's completion callback, so the tip stays on the
                // layer until the shrink ends.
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
