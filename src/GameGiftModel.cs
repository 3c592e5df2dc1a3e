/// <summary>
/// One gift pack: itype 1 novice, 2 weekly, 3 regular. rawdType[i] and rawdCount[i] make reward i.
/// </summary>
[System.Serializable]
public class GameGiftModel
{
    public int itype;
    public int shopID;
    public string info;
    public string name;
    public string dollar;
    public string addScale;
    public int[] rawdType;
    public int[] rawdCount;
}
