/*
 * Level editor that paints a grid of itemMake cells and reads and writes level layouts as JSON.
 * onStart loads an optional level file into loadLevelData, then either refreshes the existing
 * cells or builds a new grid where the vertical and horizontal guide images cross, numbering cells
 * from 1, and finally sets bPlaying. While bPlaying is true, Update copies the palette choice held
 * by curChoose onto the cell the mouse presses or drags over. OnClickSave gathers every non-empty
 * cell into a LevelData and writes it as JSON named after the level field.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO;

public class LevelMake : MonoBehaviour
{
    public GameObject level;
    public GameObject v;
    public GameObject h;
    /// <summary>
    /// Filled in Start from the children of v; the x position of each image becomes one grid column
    /// in onStart.
    /// </summary>
    public Image[] tfV;
    /// <summary>
    /// Filled in Start from the children of h; the y position of each image becomes one grid row in
    /// onStart.
    /// </summary>
    public Image[] tfH;
    public GameObject item;
    /// <summary>
    /// When empty, onStart builds a new grid instead of refreshing cells; afterwards it is reloaded
    /// from the children of level.
    /// </summary>
    public itemMake[] items;
    public Image image;
    public Sprite[] sp;

    public InputField intputFieldSelect;
    public InputField intputFieldLevel;
    public InputField intputFieldStar1;
    public InputField intputFieldStar2;
    public InputField intputFieldStar3;

    public InputField intputFieldLevelIn;
    public itemMake selectItem;
    public chooseitem curChoose;
    /// <summary>
    /// Stays null when no level number is entered or the file is missing, so getItemData returns
    /// null for every cell.
    /// </summary>
    public LevelData loadLevelData = null;

    /// <summary>
    /// False while onStart rebuilds the grid, so Update ignores the mouse until set-up is finished.
    /// </summary>
    public bool bPlaying = false;
    void Start()
    {
        tfV = v.GetComponentsInChildren<Image>();
        tfH = h.GetComponentsInChildren<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!bPlaying)
        {
            return;
        }
        // Paints the cell under a fresh press.
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (items.Length != 0)
            {
                for (int i=0; i<items.Length; i++)
                {
                    itemMake item = items[i];
                    // The hit box is 65 by 65 centred on the cell, e.g. a cell at (100, 200)
                    // covers x 67.5 to 132.5 and y 167.5 to 232.5; the break stops at the first
                    // cell that matches.
                    Rect rect1 = new Rect();
                    rect1.x = item.transform.position.x-32.5f;
                    rect1.y = item.transform.position.y - 32.5f;
                    rect1.width = 65;
                    rect1.height = 65;
                    if (rect1.Contains(pos))
                    {
                        selectItem = item;
                        // The cell takes the sprite, count, open flag, type and ID of the current
                        // palette choice, and the preview image shows the same sprite.
                        Item cfg = curChoose.GetItem();
                        image.sprite = curChoose.getCurSP();
                        item.setImage(curChoose.getCurSP());
                        item.setNum(cfg.num);
                        item.setOpen(curChoose.getOpen());
                        item.initData(cfg.type, cfg.ID);
                        break;
                    }
                }
            }
        }
        // GetMouseButton is also true on the press frame, so this repeats the same paint there;
        // while the button is held, it paints each cell the pointer is dragged across.
        if (Input.GetMouseButton(0))
        {
            Vector2 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (items.Length != 0)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    itemMake item = items[i];
                    Rect rect1 = new Rect();
                    rect1.x = item.transform.position.x - 32.5f;
                    rect1.y = item.transform.position.y - 32.5f;
                    rect1.width = 65;
                    rect1.height = 65;
                    if (rect1.Contains(pos))
                    {
                        selectItem = item;
                        Item cfg = curChoose.GetItem();
                        image.sprite = curChoose.getCurSP();
                        item.setImage(curChoose.getCurSP());
                        item.setNum(cfg.num);
                        item.setOpen(curChoose.getOpen());
                        item.initData(cfg.type, cfg.ID);
                        break;
                    }
                }
            }
        }
    }

    public void onStart()
    {
        bPlaying = false;
        loadLevelData = null;
        // An empty field skips loading, so loadLevelData stays null and every existing cell is
        // reset to type 0.
        if (intputFieldLevelIn.text != string.Empty)
        {
            LoadbyJson(int.Parse(intputFieldLevelIn.text));
        }
        // IDs follow enumeration order from 1, and getItemData matches them against the saved
        // DataItem IDs.
        int ID = 1;
        if (items.Length != 0)
        {
            foreach (itemMake item in items)
            {
                DataItem dataItem = getItemData(ID);
                if (dataItem != null)
                {
                    item.GetComponent<itemMake>().initData(dataItem.type, dataItem.typeID);
                    item.GetComponent<itemMake>().setNum(dataItem.num);
                    item.GetComponent<itemMake>().setImage(curChoose.getSprite(dataItem.typeID, dataItem.type));
                }
                else
                {
                    // A cell with no saved data for its ID is reset to empty: type 0 and count 0.
                    item.GetComponent<itemMake>().initData(0, 0);
                    item.GetComponent<itemMake>().setNum(0);
                    item.GetComponent<itemMake>().setImage(curChoose.getSprite(0, 0));
                }
                ID++;
            }
        }
        else
        {
            // The grid is built row-major, crossing each row guide with each column guide, so with
            // 6 column guides the cell in row 2, column 1 gets ID 7.
            for (int i = 0; i < tfH.Length; i++)
            {
                Vector2 h1 = tfH[i].transform.position;
                for (int j = 0; j < tfV.Length; j++)
                {
                    Vector2 v1 = tfV[j].transform.position;
                    GameObject item1 = Instantiate(item);
                    item1.transform.position = new Vector2(v1.x, h1.y);
                    item1.transform.SetParent(level.transform);
                    item1.GetComponent<itemMake>().setID(ID);
                    // New cells with no saved data keep the values their prefab starts with.
                    DataItem dataItem = getItemData(ID);
                    if (dataItem != null)
                    {
                        item1.GetComponent<itemMake>().initData(dataItem.type, dataItem.typeID);
                        item1.GetComponent<itemMake>().setNum(dataItem.num);
                        item1.GetComponent<itemMake>().setImage(curChoose.getSprite(dataItem.typeID, dataItem.type));
                    }
                    ID++;
                }
            }
        }
        // Picks up any newly created cells so that Update and CreateSaveData can see them.
        items = level.GetComponentsInChildren<itemMake>();
        bPlaying = true;
    }

    public void LoadbyJson(int level)
    {
        // For level 3 this reads dataPath/StreamingAssets/Level/Level_3_cfg.json; if the file is
        // missing, the method returns without changing loadLevelData or the input fields.
        string filePath = Application.dataPath + "/StreamingAssets/Level/Level_"+level+"_cfg.json";

        if (!File.Exists(filePath))
        {
            return;
        }
        using StreamReader sr = new StreamReader(filePath);
        if (sr != null)
        {
            string read = sr.ReadToEnd();
            if (read.Length > 0)
            {
                // Star must hold at least three values or the indexing below throws; an empty file
                // leaves loadLevelData null.
                LevelData loadData = loadLevelData = JsonUtility.FromJson<LevelData>(read);
                intputFieldLevel.text = loadData.Level;
                intputFieldStar1.text = loadData.Star[0].ToString();
                intputFieldStar2.text = loadData.Star[1].ToString();
                intputFieldStar3.text = loadData.Star[2].ToString();
            }
        }
        sr.Close();
    }
    public DataItem getItemData(int k)
    {
        if (loadLevelData != null)
        {
            foreach (DataItem dataItem in loadLevelData.Stage)
            {
                // With bDownSix on, a saved ID matches cell k only when ID + 66 equals k, e.g.
                // saved ID 1 fills cell 67, and the plain comparison below is never reached.
                if (bDownSix)
                {
                    if (dataItem.ID + 66 != k)
                    {
                        continue;
                    }
                    else
                    {
                        return dataItem;
                    }
                }
                if (dataItem.ID == k)
                {
                    return dataItem;
                }
            }
        } 
        
        // Null when nothing is loaded or no entry matches.
        return null;
    }
    private LevelData CreateSaveData()
    {
        LevelData _data = new LevelData();
        _data.Level = intputFieldLevel.text;
        _data.Star = new List<int>();
        // int.Parse throws on empty or non-numeric star fields, so all three must be filled before
        // saving.
        int star1 = int.Parse(intputFieldStar1.text);
        _data.Star.Add(star1);
        _data.Star.Add(int.Parse(intputFieldStar2.text));
        _data.Star.Add(int.Parse(intputFieldStar3.text));

        _data.Stage = new List<DataItem>();

        foreach (itemMake cell in items)
        {
            // Type 0 marks an empty cell, so such cells are left out and the saved Stage lists
            // only filled cells.
            if (cell.type != 0)
            {
                DataItem dataItem = new DataItem();
                dataItem.ID = cell.ID;
                dataItem.type = cell.type;
                dataItem.typeID = cell.typeID;
                dataItem.num = cell.num;
                dataItem.bOpen = cell.defaultOpen;
                _data.Stage.Add(dataItem);
            }
        }

        return _data;
    }

    //将物体信息保存为json文件
    private void SaveByJson()
    {
        LevelData data = CreateSaveData();

        // Writes to the out folder, not the Level folder that LoadbyJson reads, using the text of
        // the level field, e.g. Level_3_cfg.json.
        string filePath = Application.dataPath + "/StreamingAssets/out/Level_" + intputFieldLevel.text+  "_cfg.json";
        string jsonstr = JsonUtility.ToJson(data);
        


        // StreamWriter replaces any existing file at this path.
        StreamWriter sw = new StreamWriter(filePath);
        sw.Write(jsonstr);
        sw.Close();
    }

    public void OnClickSave()
    {
        SaveByJson();
    }

    public void OnCleanSelect()
    {

    }
    public void OnCleanAll()
    {

    }
    /// <summary>
    /// Toggled by OnDownSix and read only by getItemData, where it shifts the ID matching.
    /// </summary>
    bool bDownSix = false;
    public void OnDownSix()
    {
        bDownSix = !bDownSix; 
    }
}
