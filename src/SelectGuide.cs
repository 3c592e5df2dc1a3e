/*
 * Runs a two-step tutorial in which the player drags across word items in a set order. OnStart
 * attaches SelectGuideItem to each item and SelectGuideBox to LineBox, then step 1 asks for items
 * 0,1,2 (keys C,A,T). Finishing step 1 opens step 2 with items 1,0,2 (keys A,C,T), and finishing
 * step 2 destroys the layer. SelectGuideModule tracks the drag and calls back here to redraw.
 * LineBgBox holds the full guide path, LineBox the segments selected so far, moveLineItem the
 * segment to the pointer, and pathItem loops along the path.
 */
using System.Collections.Generic;
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SelectGuide : BaseGuideLayer
{
    /// <summary>
    /// Holds the background path segments cloned from LineBgBoxItem; cleared and refilled for each
    /// step.
    /// </summary>
    public RectTransform LineBgBox;
    /// <summary>
    /// Holds the selected-so-far segments cloned from LineBoxItem; its SelectGuideBox feeds pointer
    /// positions to the module.
    /// </summary>
    public RectTransform LineBox;
    public RectTransform ListBox;
    /// <summary>
    /// Single segment from the last selected item to the pointer; hidden when the touch ends.
    /// </summary>
    public RectTransform moveLineItem;

    public RectTransform LineBgBoxItem;
    public RectTransform LineBoxItem;
    /// <summary>
    /// Marker tweened in a loop along the item positions.
    /// </summary>
    public RectTransform pathItem;

    /// <summary>
    /// Items in scene order; steps refer to them by index, so every index in a step's order list
    /// must exist here.
    /// </summary>
    public List<RectTransform> itemList = new List<RectTransform>();
    public override void OnStart()
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            itemList[i].gameObject.AddComponent<SelectGuideItem>();
        }

        LineBox.gameObject.AddComponent<SelectGuideBox>();
        // Step 2 starts only from step 1's completion callback, so the steps run strictly in
        // order.
        bindItemTouch1();
    }

    void bindItemTouch1()
    {
        List<string> keyList = new List<string>{ "C","A","T"};
        initListBox(keyList);
        GameObject alertObj = gdk_game_manager.loadPrefab(GuideID.ALERT);
        // OnData receives the step number: 1 here, 2 in step 2.
        alertObj.GetComponent<GuideAlert>().OnData(1);
        alertObj.transform.SetParent(box);
        List<int> touchIndexList = new List<int>{0, 1, 2};
        List<RectTransform> _itemList = getTouchItemIndexList(touchIndexList);
        // Hands the ordered items and three callbacks to the module, replacing any earlier ones;
        // the end callback fires on every pointer-up, with isAll true only when the last item was
        // reached.
        GDK.ModuleManger.Module<SelectGuideModule>().setTouchMoveNodeList(_itemList, (isAll) =>
        {
            if (isAll)
            {
                Destroy(alertObj);
                gdk_game_manager.DispachEvent(EventID.OPEN_TRUE_ANSWER, keyList, false);
                bindItemTouch2();
            }
            // Also runs after bindItemTouch2 has set up step 2, clearing LineBox and the pointer
            // segment of the finished step; the new step's background path and tween are left
            // alone.
            touchEndFun();
        }, (len) =>
        {
            touchMoveFun(len, _itemList);
        }, (fromPos, endPos) =>
        {
            touchMoveLineFun(fromPos, endPos);
        });
        // Draws this step's background path and starts the marker at setup, before any touch.
        initBoxItemList(_itemList);
    }

    void bindItemTouch2()
    {
        List<string> keyList = new List<string> { "A", "C", "T" };
        initListBox(keyList);
        GameObject alertObj = gdk_game_manager.loadPrefab(GuideID.ALERT);
        alertObj.GetComponent<GuideAlert>().OnData(2);
        alertObj.transform.SetParent(box);
        List<int> touchIndexList = new List<int> { 1, 0, 2 };
        List<RectTransform> _itemList = getTouchItemIndexList(touchIndexList);
        GDK.ModuleManger.Module<SelectGuideModule>().setTouchMoveNodeList(_itemList, (isAll) =>
        {
            if (isAll)
            {
                Destroy(alertObj);
                gdk_game_manager.DispachEvent(EventID.OPEN_TRUE_ANSWER, keyList, false);
                // Destroy is delayed by 0.1 s; the touchEndFun call below still runs right after.
                Destroy(this.gameObject, 0.1f);
            }
            touchEndFun();
        }, (len) =>
        {
            touchMoveFun(len, _itemList);
        }, (fromPos, endPos) =>
        {
            touchMoveLineFun(fromPos, endPos);
        });
        initBoxItemList(_itemList);
    }



    void initListBox(List<string> keyList)
    {
    }
    void touchEndFun()
    {
        moveLineItem.gameObject.SetActive(false);
        gdk_utils.removeAllChildren(LineBox);
    }
    
    void touchMoveLineFun(Vector2 fromPos, Vector2 endPos)
    {
        moveLineItem.gameObject.SetActive(true);
        drawLineFun(moveLineItem, fromPos, endPos);
    }
    void touchMoveFun(int len, List<RectTransform> _itemList)
    {
        List<RectTransform> _moveNodeList = new List<RectTransform>();
        // len is the module's index of the last selected item, so the loop is inclusive: len 1
        // takes items 0 and 1 and draws one segment.
        for (int i = 0; i <= len; i++)
        {
            _moveNodeList.Add(_itemList[i]);
        }
        showSelectMoveLine(_moveNodeList);
    }
    List<RectTransform> getTouchItemIndexList(List<int> touchIndex)
    {
        List<RectTransform> _itemList = new List<RectTransform>();
        for (int i = 0; i < touchIndex.Count; i++)
        {
            // An index past the end of itemList throws; a destroyed item tests false and is
            // skipped.
            RectTransform itemRT = itemList[touchIndex[i]];
            if (itemRT)
            {
                _itemList.Add(itemRT);
            }
        }
        return _itemList;
    }

    void initBoxItemList(List<RectTransform> _itemList)
    {
        showSelectLine(_itemList);
        showPathMove(_itemList);
    }
    void showPathMove(List<RectTransform> moveNodeList)
    {
        List<Vector3> _posArray = new List<Vector3>();
        foreach (RectTransform itemRT in moveNodeList)
        {
            Vector3 pos = itemRT.GetComponent<RectTransform>().localPosition;
            _posArray.Add(pos);
        }
        // Kills the previous step's tween so only one path animation runs, then places the marker
        // on the first point, which must exist: an empty list throws here.
        pathItem.DOKill(false);
        pathItem.localPosition = _posArray[0];
        // Tween PAth
        Tweener tweenerTimeline = pathItem.DOLocalPath(_posArray.ToArray(), 2f, PathType.Linear, PathMode.Full3D);
        tweenerTimeline.SetAutoKill(false);
        tweenerTimeline.SetLoops(-1);
        tweenerTimeline.SetEase(Ease.Unset);
        tweenerTimeline.Play();
    }
    void showSelectMoveLine(List<RectTransform> moveNodeList)
    {
        // Rebuilt from scratch on each advance, so LineBox shows exactly the segments between
        // consecutive selected items.
        gdk_utils.removeAllChildren(LineBox);
        RectTransform moverlastItem = null;
        foreach (RectTransform item in moveNodeList)
        {
            if (moverlastItem)
            {
                Vector3 frontPosition = moverlastItem.GetComponent<RectTransform>().localPosition;
                Vector3 position = item.GetComponent<RectTransform>().localPosition;
                // Items sharing a position get no segment, so no zero-length line is made.
                if (frontPosition != position)
                {
                    GameObject newMoveLineItem = GameObject.Instantiate(LineBoxItem.gameObject);
                    newMoveLineItem.SetActive(true);
                    RectTransform newMoveLineItemRT = newMoveLineItem.GetComponent<RectTransform>();
                    newMoveLineItemRT.SetParent(LineBox,false);
                    drawLineFun(newMoveLineItemRT, frontPosition, position);
                }
            }

            moverlastItem = item;
        }
    }
    void showSelectLine(List<RectTransform> moveNodeList)
    {
        // Same rebuild as showSelectMoveLine, but into LineBgBox from LineBgBoxItem, over the
        // whole ordered list.
        gdk_utils.removeAllChildren(LineBgBox);
        RectTransform moverlastItem = null;
        foreach (RectTransform item in moveNodeList)
        {
            if (moverlastItem)
            {
                Vector3 frontPosition = moverlastItem.GetComponent<RectTransform>().localPosition;
                Vector3 position = item.GetComponent<RectTransform>().localPosition;
                if (frontPosition != position)
                {
                    GameObject newMoveLineItem = GameObject.Instantiate(LineBgBoxItem.gameObject);
                    newMoveLineItem.SetActive(true);
                    RectTransform newMoveLineItemRT = newMoveLineItem.GetComponent<RectTransform>();
                    newMoveLineItemRT.SetParent(LineBgBox, false);
                    drawLineFun(newMoveLineItemRT, frontPosition, position);
                }
            }

            moverlastItem = item;
        }
    }

    
    void drawLineFun(RectTransform itemRT, Vector3 fromPos, Vector3 toPos)
    {
        // Stretches one segment between two points: width is the distance truncated to whole
        // units, height is kept, the centre goes to the midpoint, and the rotation about z is the
        // Utils.TanAngle value read as degrees. From (0,0) to (100,0) this gives width 100 and
        // centre (50,0).
        float distance = Vector3.Distance(fromPos, toPos);
        Vector3 posCenter = Vector3.Lerp(fromPos, toPos, 0.5f);
        float tanWorld = Utils.TanAngle(fromPos, toPos);
        float widthScale = (int)(distance);
        itemRT.sizeDelta = new Vector2(widthScale, itemRT.rect.size.y);
        itemRT.localRotation = Quaternion.AngleAxis(tanWorld, Vector3.forward);
        itemRT.localPosition = posCenter;
    }
}
