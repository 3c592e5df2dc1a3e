/// <summary>
/// The ball skin config.
/// </summary>
[System.Serializable]
public class BallListModel
{
    public BallModel[] ballArray;
}
