/*
 * Shows a guide image picked by a numeric id, optionally with a button that runs a caller's
 * callback. Both OnData overloads turn the image on, set the button's visibility, then call
 * setInfoImg. setInfoImg gets a Resources path from getInfoImg, loads it as a Sprite, and sizes
 * the image to that sprite's own pixel rect. OnLoad places the layer at the parent's origin with z
 * set to -100.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;
using System;

public class GuideAlert: gdk_base_layer
{
    [SerializeField]
    public Image infoImg;

    [SerializeField]
    public RectTransform btn;

    public void OnData(int id){
         infoImg.gameObject.SetActive(true);
         btn.gameObject.SetActive(false);
         setInfoImg(id);
    }

    public void OnData(int id, Action callback){
        infoImg.gameObject.SetActive(true);
         btn.gameObject.SetActive(true);
         setInfoImg(id);

         // Listeners are cleared first, so reusing the alert fires only the latest callback, not
         // every one bound before.
         btn.gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
         btn.gameObject.GetComponent<Button>().onClick.AddListener(delegate
         {
             callback();
         });
    }

    private void setInfoImg(int id){
         var img = Resources.Load(getInfoImg(id), typeof(Sprite)) as Sprite;
         var w = img.rect.size.x;
         var h = img.rect.size.y;
         infoImg.overrideSprite = img;
         infoImg.GetComponent<RectTransform>().sizeDelta = new Vector2(w, h);
    }

    private string getInfoImg(int id){
        switch (id)
        {
            case 1:
                return "Textures/Guide/infoImg/1";
            case 2:
                return "Textures/Guide/infoImg/2";
            case 3:
                return "Textures/Guide/infoImg/3";
            case 4:
                return "Textures/Guide/infoImg/4";
            case 5:
                return "Textures/Guide/infoImg/5";
            case 6:
                return "Textures/Guide/infoImg/6";
            case 7:
                return "Textures/Guide/infoImg/7";
            case 8:
                return "Textures/Guide/infoImg/8";
            // Ids outside 1 to 8, including 0 and negatives, fall back to image 9.
            default:
                return "Textures/Guide/infoImg/9";
            }
    }

     public override void OnLoad()
     {
         gameObject.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, -100);
     }
}
