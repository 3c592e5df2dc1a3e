/*
 * Tracks one drag across an ordered list of items for the select guide. setTouchMoveNodeList loads
 * the order and callbacks and resets the state. A press on the first item starts the drag, and
 * entering the next item in order selects it and reports its index. While the drag lasts, pointer
 * positions report a line from the last selected item. Release reports whether the last item was
 * reached and deselects everything.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;


public class SelectGuideModule : gdk_base_Imodule
{
    private List<GameObject> touchMoveNodeList = new List<GameObject>();
    private bool isTouch;
    /// <summary>
    /// Index of the last selected item, -1 when no drag is active; while isTouch is true it is at
    /// least 0.
    /// </summary>
    private int touchMoveIndex = -1;
    private Action<bool> touchEndFun;
    private Action<int> touchMoveFun;
    private Action<Vector2, Vector2> touchMoveLineFun;
    public void setTouchMoveNodeList(List<RectTransform> touchMoveNodeRTList, Action<bool> _touchEndFun,
        Action<int> _touchMoveFun, Action<Vector2,Vector2> _touchMoveLineFun)
    {

        touchMoveNodeList.Clear();
        for (int i = 0; i < touchMoveNodeRTList.Count; i++)
        {
            RectTransform itemRT = touchMoveNodeRTList[i];
            touchMoveNodeList.Add(itemRT.gameObject);
        }
        isTouch = false;
        touchMoveIndex = -1;
        touchEndFun = _touchEndFun;
        touchMoveFun = _touchMoveFun;
        touchMoveLineFun = _touchMoveLineFun;
    }

    /// <summary>
    /// Pops the item's Image child from scale 0 to 1 over 0.25 s and turns its label white.
    /// </summary>
    void selectOnGameObject(GameObject gameObject)
    {
        Transform img = gdk_utils.FindChild(gameObject.transform, "Image");
        img.gameObject.SetActive(true);
        img.localScale = new Vector2(0, 0);
        img.DOScale(1.0f, .25f).SetEase(Ease.Unset).OnComplete(()=> { img.gameObject.SetActive(true); });
        gdk_utils.FindChild(gameObject.transform, "textStr").GetComponent<UnityEngine.UI.Text>().color = new Color(1.0f, 1.0f, 1.0f, 255.0f);
    }
    /// <summary>
    /// Reverse of the select animation: Image shrinks from 1 to 0 over 0.25 s and is then hidden,
    /// and the label turns black.
    /// </summary>
    void selectOffGameObject(GameObject gameObject)
    {
        Transform img = gdk_utils.FindChild(gameObject.transform, "Image");
        img.localScale = new Vector2(1, 1);
        img.DOScale(0.0f, .25f).SetEase(Ease.Unset).OnComplete(() => { img.gameObject.SetActive(false); });
        gdk_utils.FindChild(gameObject.transform, "textStr").GetComponent<UnityEngine.UI.Text>().color = new Color(0, 0, 0, 255.0f);
    }

    void addGameObject(GameObject gameObject)
    {
        selectOnGameObject(gameObject);
    }

    void removeGameObject(GameObject gameObject)
    {
        selectOffGameObject(gameObject);
    }

    public void touchStart(GameObject gameObject)
    {
        // A press on any item but the first is ignored, so a drag can only start at the head of
        // the order; the list must not be empty.
        if (gameObject == touchMoveNodeList[0])
        {
            isTouch = true;
            addGameObject(gameObject);
            touchMoveIndex =0;
        }
    }

    public void touchMove(GameObject gameObject)
    {
        // Only the immediately next item advances the selection; skipping ahead, going back or
        // re-entering a selected item does nothing. At index 0, only the item at position 1 is
        // accepted.
        if (isTouch && ((touchMoveIndex+1) == touchMoveNodeList.IndexOf(gameObject)))
        {
            touchMoveIndex ++;
            addGameObject(gameObject);
            if (touchMoveFun != null)
            {
                touchMoveFun(touchMoveIndex);
            }
        }
    }

    public void touchMove(Vector3 toPos)
    {
        if (isTouch)
        {
            // Reads the last selected item, which is valid because isTouch implies touchMoveIndex
            // ≥ 0.
            Vector2 fromPos = touchMoveNodeList[touchMoveIndex].GetComponent<RectTransform>().localPosition;
            Vector2 _toPos = new Vector2(toPos.x, toPos.y);
            if (touchMoveLineFun != null)
            {
                touchMoveLineFun(fromPos, _toPos);
            }
        }
    }

    public void touchCancel(GameObject gameObject)
    {
        bool isSelectFinish = false;
        // A release with all items selected, e.g. index 2 in a three-item list, counts as
        // finished; any earlier release counts as failed, and the player must start again at the
        // first item.
        if (touchMoveIndex == touchMoveNodeList.Count - 1)
        {
            isSelectFinish = true;
        }
        if (touchEndFun != null)
        {
            // Called before the reset, so the callback may install a new step through
            // setTouchMoveNodeList; the reset and the deselect loop below then act on that new
            // step's items.
            touchEndFun(isSelectFinish);
        }
        isTouch = false;
        touchMoveIndex = -1;
        selectOffGameObject(gameObject);
        // Every item is deselected, whether it was selected or not, which snaps each Image to
        // scale 1 and shrinks it until hidden.
        foreach (GameObject item in touchMoveNodeList)
        {
            selectOffGameObject(item);
        }
    }
}
