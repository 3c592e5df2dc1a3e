/*
 * Pairs an integer index with a LevelModel instance.
 */
using Assets.Scripts.GDK;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class LevelItemModel
{
    public int index;

    public LevelModel levelModel;
}
