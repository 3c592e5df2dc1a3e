/*
 * Shows the day-seven cell, which holds several rewards. OnData toggles the signed mark and fills
 * one icon and count pair per reward entry through OnShowItem. OnSign marks the cell after day
 * seven is signed.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class DailySevenItem : gdk_base_layer
{
    public Image qdImage;
    int splitIndex;
    DayModel[] _dayInfo;
    public Image[] imageIcons;
    public Text[] iconText;

    public void OnData(DayModel[] dayInfo, bool isSign)
    {
        _dayInfo = dayInfo;
        if (isSign)
        {
            qdImage.gameObject.SetActive(true);
        }
        else
        {
            qdImage.gameObject.SetActive(false);
        }

        // imageIcons and iconText must each have at least as many elements as dayInfo, or the
        // indexing throws an IndexOutOfRangeException.
        for (int i = 0; i < dayInfo.Length; i++)
        {
            OnShowItem(dayInfo[i], imageIcons[i], iconText[i]);
        }
        
    }

    /// <summary>
    /// Sets the count text, for example "x3", then maps reward types 2 to 7 to sprites. Any other
    /// type leaves the previous sprite in place. SetNativeSize then resizes the image to the
    /// sprite.
    /// </summary>
    public void OnShowItem(DayModel dayInfo, Image images, Text numText)
    {
        numText.text = "x" + dayInfo.rewardCount.ToString();
        if (dayInfo.rewardType == 2)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Common/common_zs");
        }
        else if (dayInfo.rewardType == 3)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Game/dj_2");
        }
        else if (dayInfo.rewardType == 4)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Game/dj_1");
        }
        else if (dayInfo.rewardType == 5)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Game/dj_5");
        }
        else if (dayInfo.rewardType == 6)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Game/dj_3");
        }
        else if (dayInfo.rewardType == 7)
        {
            images.sprite = gdk_game_manager.loadSprite("UI/Game/dj_4");
        }
        images.SetNativeSize();
    }

    public void OnSign()
    {
        qdImage.gameObject.SetActive(true);
    }
}
