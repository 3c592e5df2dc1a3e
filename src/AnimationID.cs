/// <summary>
/// Static prefab paths for animation effects, each a name added to "Animations/"; PATH must stay
/// declared above the fields, since static initializers run in textual order.
/// </summary>
public class AnimationID
{
    private static string PATH = "Animations/";
    public static string PlayBtnPrefab = PATH + "play_lizi";
    public static string Skill01Prefab = PATH + "skill_01";
    public static string Skill02Prefab = PATH + "skill_02";
    public static string Skill03Prefab = PATH + "skill_03mofabang";
    public static string CaiDaiPrefab= PATH + "lihua";
    public static string BookPrefab = PATH + "shu_donghua";
    public static string NextPrefab = PATH + "next_donghua";
}
