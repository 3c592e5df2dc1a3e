/// <summary>
/// One ball skin; index is its value of GameData.useBallIndex.
/// </summary>
[System.Serializable]
public class BallModel
{
    public int index;
}
