namespace SDK.Scripts.Plat
{
    /// <summary>
    /// Event codes of "action" replies; the same values as in platActionID.
    /// </summary>
    public enum platEvent
    {
        event_CreateAdvert = 145, // 创建广告返回
        event_ShowAdvert = 146, // 显示广告返回
    }
}
