using UnityEngine;

/// <summary>
/// xgame_http_switch 返回的结果之中的功能开启关闭model
/// </summary>
[System.Serializable]
public class FuncSwitchModel
{
    public string sceneID = string.Empty;
    /// <summary>
    /// The open flag is a string, "0" by default, not a bool.
    /// </summary>
    public string bOpen = "0";
}
