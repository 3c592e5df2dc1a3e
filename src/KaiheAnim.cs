/*
 * Tweens the widths of two side bars between 13 and 34 at a fixed height of 61. Each tween
 * finishes by snapping to a fixed state, and the component starts in the narrow one, OpenState.
 */
using UnityEngine;
using Assets.Scripts.GDK;
using DG.Tweening;

public class KaiheAnim: gdk_base_UI
{
    public RectTransform leftItem;
    
    public RectTransform rightItem;    

    private int maxSize = 34;

    private int minSize = 13;

    public override void OnStart()
    {
        OpenState();
    }

    public void OpenAnim() {
        DOTween.To(()=> 99, x=> {
           
           // Integer maths maps tween value x to a width: x 99 gives 99*21/100 = 20, plus 13 is
           // 33, and x 1 gives 13.
           var size = x * (maxSize - minSize) / 100 + minSize;
           
           leftItem.sizeDelta = new Vector2(size, 61);
           rightItem.sizeDelta = new Vector2(size, 61);

        }, 1, 1).OnComplete(delegate {
            OpenState();
        });
    }

    public void CloseAnim() {
        DOTween.To(()=> 10, x=> {
            
            var size = x * (maxSize - minSize) / 100 + minSize;
            
            leftItem.sizeDelta = new Vector2(size, 61);
            rightItem.sizeDelta = new Vector2(size, 61);
        }, 99, 1).OnComplete(delegate {
            // The tween stops at x 99, a width of 33, so CloseState snaps both bars to the full
            // 34.
            CloseState();
        });
    }

    public void OpenState()
    {
        leftItem.sizeDelta = new Vector2(minSize, 61);
        rightItem.sizeDelta = new Vector2(minSize, 61);
    } 

    public void CloseState()
    {
        leftItem.sizeDelta = new Vector2(maxSize, 61);
        rightItem.sizeDelta = new Vector2(maxSize, 61);
    }
}
