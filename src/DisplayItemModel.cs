using UnityEngine;

public class DisplayItemModel
{
    private GameObject _item;
    /// <summary>
    /// 格子预制体实例
    /// </summary>
    public GameObject item { get => _item; set => _item = value; }

    /// <summary>
    /// 横向最大个数
    /// </summary>
    public int x { get; set; }

    /// <summary>
    /// 纵向最大个数
    /// </summary>
    public int y { get; set; }

    private string _value;
    /// <summary>
    /// 数值
    /// </summary>
    public string value { get => _value; set => _value = value; }
    
    /// <summary>
    /// 是否为金币
    /// </summary>
    public bool isCoinItem { get; set; }
    /// <summary>
    /// 是否已开启
    /// </summary>
    public bool isOpen { get; set; }

    /// <summary>
    /// 是否重复
    /// </summary>
    public bool isRepeat { get; set; }
}
