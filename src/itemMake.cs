/*
 * Displays one item slot with an image, a count label and an id label, and stores type and typeID
 * for choosing brick sprites. OpenState and CloseState swap between a normal sprite and a
 * B-suffixed sprite for three brick ids. ResetImage builds a sprite name from typeID.
 */
using UnityEngine;
using UnityEngine.UI;
using Assets.Scripts.GDK;

public class itemMake : MonoBehaviour
{
    public int ID;
    public int type;
    public int typeID;
    public int num;
    public Image image;
    public Text text;
    public Text textID;
    public bool defaultOpen = true;

    public void setID(int n)
    {
        ID = n;
        textID.text = n.ToString();
    }

    public void setNum(int n)
    {
        // Negative counts clamp to zero, and zero hides the label, so setNum(-3) stores 0 and
        // shows nothing.
        if (n < 0)
        {
            n = 0;
        }
        num = n;
        text.text = n.ToString();
        
        if (n == 0)
        {
            text.gameObject.SetActive(false);
        }
        else
        {
            text.gameObject.SetActive(true);
        }
    }

    public void setImage(Sprite sp)
    {
        image.sprite = sp;
    }

    public void initData(int ctype, int ctypeID)
    {
        type = ctype;
        typeID = ctypeID;
    }

    public void setOpen(bool bOpen)
    {
        // Only records the flag; the image changes only when OpenState or CloseState is called.
        defaultOpen = bOpen;
    }

    public void OpenState()
    {
        // Only type 1 with typeID 5, 7 or 10 has sprites here; any other pair leaves the image as
        // it was.
        if (type == 1 && typeID == 5)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_5"));
        }
        else if (type == 1 && typeID == 7)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_7"));
        }
        else if (type == 1 && typeID == 10)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_10"));
        }
    }
    public void CloseState()
    {
        if (type == 1 && typeID == 5)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_5B"));
        }
        else if (type == 1 && typeID == 7)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_7B"));
        }
        else if (type == 1 && typeID == 10)
        {
            setImage(gdk_game_manager.loadSprite("UI/Brick/tq_brick_10B"));
        }
    }

    public void ResetImage()
    {
        // Splits typeID into colour and type, as the editor packs them: typeID 12 loads tq_brick_3_2_2.
        int color = typeID / 5;
        // For a non-negative typeID the type part runs from 0 to 4, and each step of 5 raises the
        // colour by one.
        int colorType = typeID % 5;
        Sprite sp =  gdk_game_manager.loadSprite("UI/Brick/tq_brick_3_" + color + "_" + colorType);
        setImage(sp);
    }
}
