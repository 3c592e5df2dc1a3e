/// <summary>
/// Static prefab paths for popup windows, each built by adding a name to "Prefabs/Alerts/"; PATH
/// stays above them so that static initialization sets it first.
/// </summary>
public class AlertID
{
    private static string PATH="Prefabs/Alerts/";
    public static string REWARD_COIN_ALERT = PATH + "RewardCoinAlert";
    /// <summary>
    /// 奖励弹窗
    /// </summary>
    public static string REWARD_S_ALERT = PATH + "RewardsAlert";
    public static string CLOSE_AD_ALERT = PATH + "CloseADAlert";
    /// <summary>
    /// 福利弹窗
    /// </summary>
    public static string WELCOME_REWARD_ALERT = PATH + "WelcomeRewardAlert";
    /// <summary>
    /// 提示弹窗
    /// </summary>
    public static string WORD_INFO_ALERT = PATH + "WordInfoAlert";
}
