/*
 * On load, clears scrollContent and fills it with five clones of the rowItemBox template.
 */
using Assets.Scripts.GDK;
using UnityEngine;
using UnityEngine.UI;

public class AchievePanel : gdk_base_panel
{
    public RectTransform scrollContent;
    public RectTransform rowItemBox;
    public override void OnLoad()
    {
        initData();
    }

    public void initData()
    {
        // The template is switched on only while cloning and off again at the end, so it never
        // shows as a row itself. SetParent with false keeps each clone's local layout values.
        rowItemBox.gameObject.SetActive(true);
        gdk_utils.removeAllChildren(scrollContent);
        int showrow = 5;
        for (int i = 0; i < showrow; i++)
        {
            RectTransform row =  Instantiate(rowItemBox);
            row.gameObject.SetActive(true);
            row.SetParent(scrollContent,false);
        }
        rowItemBox.gameObject.SetActive(false);
    }

    public void OnCloseClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        close();
    }

}
