/*
 * Selection panel that listens for CHOOSE, CHOOSETYPE and CHOOSECOLOR and updates one Item and its
 * preview image. CHOOSE picks a brick or item sprite. CHOOSETYPE stores only a colour type.
 * CHOOSECOLOR then packs the colour and the stored type into the item ID. The count comes from the
 * input field, and a separate toggle shows "True" or "False".
 */
using UnityEngine;
using Assets.Scripts.GDK;
using UnityEngine.UI;

public class chooseitem : MonoBehaviour
{

    /// <summary>
    /// One Item instance is updated in place by every handler and returned by GetItem.
    /// </summary>
    public Item item = new Item();

    public Image image;
    public Sprite defaultsp;
    public Sprite[] sp;
    public Sprite[] daojusp;
    public Sprite[] colorsp;
    public InputField intputField;

    private int colorType = 0;

    private Sprite curSp;

    //是否要开局显示的开关
    private bool defaultOpen = true;
    public Text openTip;
   

    // Use this for initialization
    void Start()
    {
        gdk_EventManager.Instance.AddEventListener<Item>("CHOOSE", OnClick1);
        gdk_EventManager.Instance.AddEventListener<Item>("CHOOSETYPE", OnClick2);
        gdk_EventManager.Instance.AddEventListener<Item>("CHOOSECOLOR", OnClick3);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public Item GetItem()
    {
        return item;
    }

    public Sprite getCurSP()
    {
        return curSp;
    }

    public void OnClick1(Item curItem)
    {
        item.type = curItem.type;
        item.ID = curItem.ID;
        item.num = 0;

        Sprite sp = getSprite(item.ID, item.type);
        curSp = sp;
        image.sprite = sp;
        if(intputField.text != string.Empty)
        {
            // Empty text leaves num at 0; non-numeric text makes int.Parse throw.
            item.num = int.Parse(intputField.text);
        }
    }

    public void OnClick2(Item curItem)
    {
        item.type = curItem.type;
        item.ID = curItem.ID;
        item.num = 0;
        // Stored so the next CHOOSECOLOR can combine it with the colour.
        colorType = item.ID;
    }

    public void OnClick3(Item curItem)
    {
        item.type = curItem.type;
        item.ID = curItem.ID;
        item.num = 0;
        Sprite sp = getColorSpirte(item.ID, colorType);
        curSp = sp;
        image.sprite = sp;
        if (intputField.text != string.Empty)
        {
            item.num = int.Parse(intputField.text);
        }
        // Example: colour 2 with colour type 3 gives ID 13; getSprite's case 3 splits it back into
        // 13 / 5 = 2 and 13 % 5 = 3, which holds while the type is below 5.
        item.ID = 5 * item.ID + colorType;
    }

    public Sprite getColorSpirte(int iColor, int iColorType)
    {
        Sprite sprite = gdk_game_manager.loadSprite("UI/Brick/tq_brick_3_" + iColor+"_"+ iColorType);
        // Falls back to defaultsp when no sprite is found at that resource path.
        if (sprite)
            return sprite;
        return defaultsp;
    }

    public Sprite getSprite(int cID, int ctype)
    {
        switch (ctype)
        {
            case 1://砖块
                // Cases 1 and 2 index the arrays directly, so an ID beyond their length throws.
                return sp[cID];
            case 2://道具
                return daojusp[cID];
            case 3:

                int iColor = cID / 5;

                int iColorType = cID % 5;

                return getColorSpirte(iColor, iColorType);
            default://其它
                return defaultsp;
        }
    }
    public void OnChange()
    {
        if (intputField.text != string.Empty)
        {
            item.num = int.Parse(intputField.text);
        }
    }

    public void OnOpenClick()
    {
        // Flips the open-at-start switch and mirrors it in the tip text.
        defaultOpen = !defaultOpen;
        if(defaultOpen)
        {
            openTip.text = "True";
        }
        else
        {
            openTip.text = "False";
        }
    }

    public bool getOpen()
    {
        return defaultOpen;
    }
}
