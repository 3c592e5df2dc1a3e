/*
 * Base for guide layers, holding a callback and two RectTransforms. Its arrowMove helper loops an
 * arrow between two local positions.
 */
using Assets.Scripts.GDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class BaseGuideLayer : gdk_base_layer
{
    public Action callback;
    public RectTransform view;
    public RectTransform box;

    //箭头循环移动
    public void arrowMove(RectTransform arrow, Vector3 endPos, Vector3 startPos)
    {
        arrow.localPosition = startPos;
        List<Vector3> path = new List<Vector3>();
        path.Add(endPos);
        path.Add(startPos);
        // Kills any running tween on the arrow first, so repeated calls don't stack.
        arrow.DOKill();
        // Goes from the start to the end and back in 1 s; with auto-kill off and loops set to -1,
        // it repeats forever.
        Tweener tweener = arrow.DOLocalPath(path.ToArray(), 1f, PathType.Linear, PathMode.Full3D, 10);
        tweener.SetAutoKill(false);
        tweener.SetLoops(-1);
        tweener.SetEase(Ease.Unset);
        tweener.Play();
    }

    public override void OnLoad()
    {
    }

    public override void OnLoadEnd()
    {
    }

    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {
    }

    public override void UnLoad()
    {
    }
}
