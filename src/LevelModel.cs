/*
 * Serializable level layout whose public fields are exposed again through read-only properties: an
 * ID, a cell string, row and column counts, and a string array of cells.
 */
using LitJson;
using UnityEngine;

[System.Serializable]
public class LevelModel
{
    [SerializeField]
    public int _ID;
    [SerializeField]
    public string _cellStr;
    [SerializeField]
    public int _row;
    [SerializeField]
    public int _column;
    [SerializeField]
    public string[] _cellList;


    public int ID { get { return _ID; } }
    public string cellStr { get { return _cellStr; } }
    public int row { get { return _row; } }
    public int column { get { return _column; } }
    public string[] cellList { get { return _cellList; } }

}
