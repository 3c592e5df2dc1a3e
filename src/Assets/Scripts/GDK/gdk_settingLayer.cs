/*
 * Settings layer: a masked layer (isMask returns true) that animates items carrying a gdk_dotween
 * component. Show adds the item and scales it from 0 to 1 over 0.2 s, and hide scales it to 0
 * before the base hide runs. Items without that component are shown and hidden at once through the
 * base layer.
 */
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_settingLayer : gdk_baseLayer<gdk_settingLayer>
    {
        public override bool isMask(){
            return true;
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
                // A pending hide's shrink must not hide the item again.
                item.transform.DOKill();

                // Starting from zero makes the 0.2 s grow play in full, even if the item was left
                // partly shrunk.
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
                // The base hide waits for the shrink to finish, so the item stays in the layer for
                // the 0.2 s of the animation.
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
