/*
 * Fills an ad card with a title, a description and two images downloaded from URLs. Each download
 * runs as its own coroutine, so the two can finish in either order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdJsonBox: Assets.Scripts.GDK.gdk_base_UI {

    public Image img;
    public Image icon;
    public Text tittle;
    public Text des;

    public void OnShowInfo(string ti, string de, string imgpath, string iconpath)
    {
        tittle.text = ti;
        des.text = de;
        StartCoroutine(IReStart(imgpath, img));
        StartCoroutine(IReStart(iconpath, icon));

    }

    /// <summary>
    /// On success the whole texture becomes a sprite with a centered pivot and the Image is shown.
    /// On a download error the Image is hidden.
    /// </summary>
    IEnumerator IReStart(string iconUrl, Image sp)
    {
        WWW www = new WWW(iconUrl);
        yield return www;
        if (www != null && string.IsNullOrEmpty(www.error))
        {
            Texture2D texture = www.texture;
            Sprite curSP = sp.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height),
            new Vector2(0.5f, 0.5f));
            sp.gameObject.SetActive(true);

        }
        else
        {
            sp.gameObject.SetActive(false);
        }
    }

}
