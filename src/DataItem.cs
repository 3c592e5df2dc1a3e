using UnityEngine;

/// <summary>
/// 物品的数据模型
/// </summary>
[System.Serializable]
public class DataItem
{

    public int ID;//索引
    public int type;//类型
    public int typeID;//id
    public int num;//数量
    /// <summary>
    /// Marks whether this item is opened.
    /// </summary>
    public bool bOpen;

}
