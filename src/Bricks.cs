/// <summary>
/// Count of bricks left to break; LevelManager moves on to the next level at zero.
/// </summary>
public class Bricks
{
    public static int breakableCount;
}
