/*
 * Displays one day cell of the sign-in list. OnData fills the reward count, shows or hides the
 * signed mark and picks the icon from the reward type. DailyPanel calls OnSign on this cell after
 * today's sign-in succeeds.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class DailyItem : gdk_base_layer
{
	public Text textIndex;
	public Image image;
    public Image zsImage;
    public Image qdImage;
    int splitIndex;
    DayModel _dayInfo;
    public void OnData(DayModel dayInfo, bool isSign)
    {
        _dayInfo = dayInfo;
        splitIndex = _dayInfo.Day;
        if (textIndex)
        {
            // The reward count shows with an "x" prefix, so a count of 50 reads "x50"; this is
            // skipped when no Text is assigned.
            textIndex.text = "x" + _dayInfo.rewardCount.ToString();
        }

        if (isSign)
        {
            qdImage.gameObject.SetActive(true);
        }
        else
        {
            qdImage.gameObject.SetActive(false);
        }

        // Only reward types 2 to 7 have a sprite here; any other type keeps the icon the prefab
        // already had.
        if (dayInfo.rewardType == 2)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Common/common_zs");
        }
        else if (dayInfo.rewardType == 3)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Game/dj_2");
        }
        else if(dayInfo.rewardType == 4)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Game/dj_1");
        }
        else if (dayInfo.rewardType == 5)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Game/dj_5");
        }
        else if (dayInfo.rewardType == 6)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Game/dj_3");
        }
        else if (dayInfo.rewardType == 7)
        {
            image.sprite = gdk_game_manager.loadSprite("UI/Game/dj_4");
        }
        // Resizes the image to the chosen sprite's own pixel size, so icons of different sizes are
        // not stretched to one box.
        image.SetNativeSize();
    }

    public void OnSign()
    {
        qdImage.gameObject.SetActive(true);
    }
}
