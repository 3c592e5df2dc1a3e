/*
 * Shows a row's index number in its text field when OnData is called. The load, start and unload
 * overrides do nothing.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class AchieveItem : gdk_base_layer
{
    public Text textIndex;
    public Image image;
    public Image zsImage;
    public Image qdImage;
    int splitIndex;
    public void OnData(int _splitIndex)
    {
        splitIndex = _splitIndex;
        // Unity's object check skips the label when textIndex is not assigned.
        if (textIndex)
        {
            textIndex.text = splitIndex.ToString();
        }
    }
    public override void OnLoad()
    {
    }
    public override void OnStart()
    {
    }
    public override void UnLoad()
    {
    }
}
