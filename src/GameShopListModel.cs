/// <summary>
/// The shop config: shop entries and gift packs.
/// </summary>
[System.Serializable]
public class GameShopListModel
{
    public GameShopModel[] list;
    public GameGiftModel[] giftList;
}
