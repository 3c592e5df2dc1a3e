/*
 * Preview cell that only shows the sprite given to setSp.
 */
using GDK;
using UnityEngine;
using UnityEngine.UI;

public class YuLanItem : Assets.Scripts.GDK.gdk_base_layer
{
    public Image img;

    public void setSp(Sprite sp)
    {
        img.sprite = sp;
    }



}
