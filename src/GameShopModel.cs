/// <summary>
/// One shop entry: itype 1 coin pack, 2 no-ads, 3 free ad chest (shopID 900). shopID 950 is a
/// coin pack that also removes ads.
/// </summary>
[System.Serializable]
public class GameShopModel
{
    public int itype;
    public int shopID;
    public int coin;
    /// <summary>
    /// 1 shows the first badge.
    /// </summary>
    public int addType;
    /// <summary>
    /// Price text, e.g. "0.99".
    /// </summary>
    public string dollar;
    /// <summary>
    /// Bonus fraction as text, e.g. "0.2" for +20%.
    /// </summary>
    public string addScale;
    public string info;
    public string name;
    /// <summary>
    /// Sprite name under UI/Shop/.
    /// </summary>
    public string iconName;
}
