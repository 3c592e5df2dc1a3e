/// <summary>
/// Scene names, as listed in the build order.
/// </summary>
public class SceneID
{
    public static string START = "StartScene";
    public static string SELECT = "LevelScene";
    public static string PLAY = "GameScene";
}
