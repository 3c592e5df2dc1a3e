/*
 * Data holder for one level: a Level string, Star integers and Stage items.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelData
{
    public string Level;
    public List<int> Star;
    public List<DataItem> Stage;
}
