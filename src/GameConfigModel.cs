using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 每次关卡配置
/// </summary>
[System.Serializable]
public class GameConfigModel
{
    public bool isDebug = true; //true 开启分享、广告 false 输出sdk
    public bool isUs = true;

    public List<int> splitLenArray = new List<int>();

    /// <summary>
    /// Both lists start empty, not null.
    /// </summary>
    public List<SplitConfigItem> daojulist = new List<SplitConfigItem>();
}
