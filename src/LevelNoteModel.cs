/*
 * Serializable record pairing a level index with the stars earned on it.
 */
using LitJson;
using UnityEngine;

[System.Serializable]
public class LevelNoteModel
{
    [SerializeField]
    public int index;
    [SerializeField]
    public int stars;
}
