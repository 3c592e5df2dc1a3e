/*
 * Holds a split index, start and end indexes, and a list of item models that starts out empty.
 */
using Assets.Scripts.GDK;
using System.Collections.Generic;
using UnityEngine;

public class LevelListModel
{
    public int splitIndex;

    public int startIndex;

    public int endIndex;

    public List<LevelItemModel> levelModelList = new List<LevelItemModel>();
}
