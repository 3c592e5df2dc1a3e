using System;

/// <summary>
/// Serializable so Unity can store its fields; a stored isDebug overrides the true default.
/// </summary>
[Serializable]
public class APPModel
{
    /// <summary>
    /// 是否是测试服
    /// </summary>
    public bool isDebug = true;

}
