/*
 * Holds a list of grid cell models together with the string that the list of numbers was turned
 * into.
 */
using System.Collections.Generic;
using UnityEngine;

public class DisplayItemBoxModel
{
    /// <summary>
    /// 格子预制体实例集合
    /// </summary>
    private List<DisplayItemModel> _itemList;
    public List<DisplayItemModel> itemList { get => _itemList; set => _itemList = value; }

    /// <summary>
    /// 数字集合转为的字符串
    /// </summary>
    private string _valueListStr;
    public string valueListStr{ get => _valueListStr; set => _valueListStr = value; }

}
