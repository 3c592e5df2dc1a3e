/*
 * Guide layer that, on start, places a GuideAlert under box and passes three keys to initListBox.
 */
using Assets.Scripts.GDK;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CoinBonusGuide : BaseGuideLayer
{
    //界面布局
    public RectTransform ListBox;

    public override void OnStart()
    {
        bindItemTouch();
        showBtns();
    }

    void showBtns()
    {
        //创建道具弹窗按钮列表
        List<string> keyList = new List<string>();
        keyList.Add("L");
        keyList.Add("A");
        keyList.Add("D");
        initListBox(keyList);
    }

    //创建按钮
    void initListBox(List<string> keyList)
    {

    }

    //创建遮挡层
    void bindItemTouch()
    {
        GameObject guideAlert = gdk_game_manager.loadPrefab(GuideID.ALERT);
        guideAlert.GetComponent<GuideAlert>().OnData(4, () =>
        {
            // When the alert calls back, the guide object is destroyed after 0.1 s.
            Destroy(this.gameObject, 0.1f);
        });
        guideAlert.transform.SetParent(box);
    }
}
