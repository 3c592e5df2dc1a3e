/*
 * Highlights one entry of itemList by toggling the first two children of every entry: child 0
 * shows only on the chosen index, child 1 on all others.
 */
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using Assets.Scripts.GDK;
public class WordInfoAlertPoints : gdk_base_UI
{
    public RectTransform content;//父容器，可拖动
    public List<RectTransform> itemList;//内容选区列表

    public void OnData(int count)
    {
    }
    /// <summary>
    /// 显示指定选区
    /// </summary>
    /// <param name="index">选区的下标</param>
    public void OnShowData(int index)
    {
        int length = itemList.Count;
        for (int i = 0; i < length; i++)
        {
            RectTransform itemObj = itemList[i];
            // An index outside the list leaves every entry showing child 1.
            itemObj.GetChild(0).gameObject.SetActive(i == index);
            itemObj.GetChild(1).gameObject.SetActive(!(i == index));
        }
    }
}
