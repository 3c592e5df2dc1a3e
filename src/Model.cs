/*
 * Defines a plain item record, a button component that publishes its item on click, and a table of
 * item prefab paths. Each ItemBtn handler copies the button's type, ID and num into a fresh Item
 * and dispatches it through gdk_EventManager. The three handlers use three different event names.
 * Listeners therefore subscribe by name to tell a plain choice, a type choice and a colour choice
 * apart, while the payload shape stays the same for all three.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Carries type, ID and num together as one value for event dispatch.
/// </summary>
public class Item
{
    public int type;
    public int ID;
    public int num;
}

/// <summary>
/// Its three public fields are copied into an Item on every click, whichever handler the click is
/// wired to.
/// </summary>
public class ItemBtn: MonoBehaviour
{
    public int type;  // 道具类型
    public int ID;  // 道具ID
    public int num;   // 道具数量

    public void OnClick()
    {
        // A new Item on each click means a listener that keeps one is not affected by later
        // changes to the button's fields.
        Item it = new Item();
        it.type = type;
        it.ID = ID;
        it.num = num;
        // The event name must match the listener's name exactly; CHOOSE, CHOOSETYPE and
        // CHOOSECOLOR are separate channels carrying the same Item shape.
        gdk_EventManager.Instance.DispachEvent<Item>("CHOOSE", it);
    }

    public void OnClickType (){
        Item it = new Item();
        it.type = type;
        it.ID = ID;
        it.num = num;
        gdk_EventManager.Instance.DispachEvent<Item>("CHOOSETYPE", it);
    }

    public void OnClickColor (){
        Item it = new Item();
        it.type = type;
        it.ID = ID;
        it.num = num;
        gdk_EventManager.Instance.DispachEvent<Item>("CHOOSECOLOR", it);
    }
}

/// <summary>
/// Static path table in which each entry joins PATH with a subfolder and a prefab name.
/// </summary>
public class ItemID
{
	/// <summary>
	/// Declared before the paths that use it because static field initialisers run in textual
	/// order; a path declared above it would be built from null and lack the prefix.
	/// </summary>
	private static string PATH = "Prefabs/Items/";
	
	// 数字道具
	public static string CellDisplayCoinIconPrefab = PATH + "PlayPlayDisplayBox/CellDisplayCoinIconPrefab"; 
	public static string CellDisplayItemPrefab = PATH + "PlayPlayDisplayBox/CellDisplayItemPrefab";   
	public static string CellDisplaySkillItemPrefab = PATH + "PlayPlayDisplayBox/CellDisplaySkillItemPrefab";  		// 道具
	
	// 选择道具
	public static string SelectCellItemPrefab = PATH + "PlayPlaySelectBox/SelectCellItemPrefab";  					// 格子
	public static string LlineItemPrefab = PATH + "PlayPlaySelectBox/LlineItemPrefab";  							// 连线
	public static string SelectValueItemPrefab = PATH + "PlayPlaySelectBox/SelectValueItemPrefab";
	public static string SelectValueMoveItemPrefab = PATH + "PlayPlaySelectBox/SelectValueMoveItemPrefab";			// 移动元素
	
	// 选行道具
	public static string AOnSelectRowItemPrefab = PATH + "SelectSelectRowBox/A/AOnSelectRowItemPrefab";					
	public static string AOffSelectRowItemPrefab = PATH + "SelectSelectRowBox/A/AOffSelectRowItemPrefab";					// 未选中行列数字
	public static string ACurSelectRowItemPrefab = PATH + "SelectSelectRowBox/A/ACurSelectRowItemPrefab";					// 选中状态行Color
	
	public static string BOnSelectRowItemPrefab = PATH + "SelectSelectRowBox/B/BOnSelectRowItemPrefab";					
	public static string BOffSelectRowItemPrefab = PATH + "SelectSelectRowBox/B/BOffSelectRowItemPrefab";					// 未选中行列数字
	public static string BCurSelectRowItemPrefab = PATH + "SelectSelectRowBox/B/BCurSelectRowItemPrefab";					// 选中状态行Color
	
	public static string COnSelectRowItemPrefab = PATH + "SelectSelectRowBox/C/COnSelectRowItemPrefab";					
	public static string COffSelectRowItemPrefab = PATH + "SelectSelectRowBox/C/COffSelectRowItemPrefab";					// 未选中行列数字
	public static string CCurSelectRowItemPrefab = PATH + "SelectSelectRowBox/C/CCurSelectRowItemPrefab";					// 选中状态行Color
	
	public static string DOnSelectRowItemPrefab = PATH + "SelectSelectRowBox/D/DOnSelectRowItemPrefab";					
	public static string DOffSelectRowItemPrefab = PATH + "SelectSelectRowBox/D/DOffSelectRowItemPrefab";					// 未选中行列数字
	public static string DCurSelectRowItemPrefab = PATH + "SelectSelectRowBox/D/DCurSelectRowItemPrefab";					// 选中状态行Color
	
	// 选列道具
	public static string CurSelectColumnItemPrefab = PATH + "SelectSelectColumnBox/CurSelectColumnItemPrefab";				// 选中状态行Color
	public static string OffSelectColumnItemPrefab = PATH + "SelectSelectColumnBox/OffSelectColumnItemPrefab";				// 未选中行列数字
	
	/// <summary>
	/// Columns share one Cur prefab and one Off prefab, with a separate On prefab for each row
	/// letter A to D.
	/// </summary>
	public static string OnASelectColumnItemPrefab = PATH + "SelectSelectColumnBox/OnASelectColumnItemPrefab";	    				// A下状态行Color
	public static string OnBSelectColumnItemPrefab = PATH + "SelectSelectColumnBox/OnBSelectColumnItemPrefab";   					// B下状态行Color
	public static string OnCSelectColumnItemPrefab = PATH + "SelectSelectColumnBox/OnCSelectColumnItemPrefab";   					// C下状态行Color
	public static string OnDSelectColumnItemPrefab = PATH + "SelectSelectColumnBox/OnDSelectColumnItemPrefab";   					// D下状态行Color
	
	// 奖励公用状态
	public static string BonusPanelItemPrefab = PATH + "BonusPanel/BonusPanelItemPrefab";
	
	// 调试
	public static string GameDebugItemPrefab = PATH + "GameDebug/GameDebugItemPrefab";
	
	
	// 技能界面
	public static string TipSkillSelectItemPrefab = PATH + "TipSkillSelectPanel/TipSkillSelectItemPrefab";					// 技能选择界面
	
	// 结算开箱子
	public static string PlayEndCaiDaiPrefab = PATH + "PlayPlayEndBox/PlayEndCaiDaiPrefab";
	
	// 商店的道具
	public static string ShopPanelItemPrefab = PATH + "ShopPanel/ShopPanelItemPrefab";										// 商品数据
	/// <summary>
	/// Sits beside ShopPanelItemPrefab in the same folder, and the two names differ only by the
	/// Prefab suffix.
	/// </summary>
	public static string ShopPanelItem = PATH + "ShopPanel/ShopPanelItem";													// 道具数据

    // 行动砖消除
    public static string CoinXibItemPrefab = PATH + "Xib/CoinXibItemPrefab";                                                        // 金币消失
    public static string icon101Preafab = PATH + "Xib/icon101Preafab";                                                              // 普通元素消除
    public static string icon102Preafab = PATH + "Xib/icon102Preafab";                                                              // 元素砖消除(红)
    public static string icon103Preafab = PATH + "Xib/icon103Preafab";                                                              // 元素砖消除(蓝)
    public static string icon104Preafab = PATH + "Xib/icon104Preafab";                                                              // 元素砖消除(黄)
}
