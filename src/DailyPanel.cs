/*
 * Builds and runs the daily sign-in panel. initData clears the list, works out the current day and
 * whether today is already signed, then clones the hidden row template once per entry in
 * GameData.DaysArray and fills the day-seven box from GameData.Days7Array. OnSignClick saves the
 * sign, reports a DAYLY_SIGN event, grants day seven's rewards through the reward popup or a
 * normal day's reward through GameSceneModule, marks the matching cell, and then disables the
 * button. Every sign-in query goes through GameManager.GetSignDays.
 */
using Assets.Scripts.GDK;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyPanel : gdk_base_panel
{
    public RectTransform scrollContent;
    public RectTransform rowItemBox;
    /// <summary>
    /// 七天签到
    /// </summary>
    public RectTransform sevenItemBox;
    /// <summary>
    /// Becomes true inside checkSignDay when one of the stored entries equals today's day of the
    /// year.
    /// </summary>
    bool bSigned = false;
    public Button signButton;//签到按钮
    /// <summary>
    /// Counts from 1; a value of 7 selects the day-seven reward path in OnSignClick.
    /// </summary>
    public int curSignDay = 1;
    List<RectTransform> daysItem;//对应显示存储
    //加载
    public override void OnLoad()
    {
        initData();
    }
    //签到按钮
    public void OnSignClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        //保存签到信息
        GameManager.OnSignDay(curSignDay);
        //上报埋点
        CustomModel customModel = CustomEventID.DAYLY_SIGN;
        List<string> argList = new List<string>();
        argList.Add(curSignDay.ToString());
        GameManager.sendCustomEvent(customModel, argList);

        // Day seven is handled by the separate seven-item box and grants every entry in
        // Days7Array, not a single DaysArray row.
        if (curSignDay == 7)
        {
            //开启奖励弹窗
            GameManager.showRewardsAlert(GameData.Days7Array);
            sevenItemBox.GetComponent<DailySevenItem>().OnSign();
        }
        else
        {
            // Looks up the row whose Day matches the current day, grants only the first match, and
            // then stops.
            DayModel[] list = GameData.DaysArray; 
            for (int i = 0; i < list.Length; i++)
            {
                if (list[i].Day == curSignDay)
                {
                    //发放奖励
                    GDK.ModuleManger.Module<GameSceneModule>().OnGainTools(list[i].rewardType, list[i].rewardCount);
                    GameManager.showAddCoinAlert(list[i].rewardCount, list[i].rewardType);
                    break;
                }
            }

            // Assumes that row i of daysItem holds day i + 1, so DaysArray must list days 1 to 6
            // in order.
            daysItem[curSignDay - 1].GetComponent<DailyItem>().OnSign();
        }

        //设置按钮为不可用
        disableBtn();
    }

    public void disableBtn() {
        signButton.interactable = false;
    }

    //加载签到数据
    public void initData()
    {
        // Turns the template on only while it is being cloned; it is hidden again once every row
        // is built.
        rowItemBox.gameObject.SetActive(true);
        // Clearing the old rows stops repeated loads from stacking duplicate cells.
        gdk_utils.removeAllChildren(scrollContent);
        daysItem = new List<RectTransform>();
        // Must run before the bSigned check, because checkSignDay is what sets bSigned and
        // curSignDay.
        checkSignDay();
        if (bSigned)
        {
            disableBtn();
        }
        DayModel[] days = GameData.DaysArray;
        DayModel[] days7 = GameData.Days7Array;
        foreach (DayModel day in days)
        {
            RectTransform item = Instantiate(rowItemBox);
            item.gameObject.SetActive(true);
            item.SetParent(scrollContent, false);
            bool bSign = IsSign(day.Day);
            item.GetComponent<DailyItem>().OnData(day, bSign);
            daysItem.Add(item);
        }
        bool seven = IsSign(7);
        sevenItemBox.GetComponent<DailySevenItem>().OnData(days7, seven);
        rowItemBox.gameObject.SetActive(false);
    }

    //是否签过
    public bool IsSign(int day)
    {
        // Only the number of stored entries matters, not their values: with 3 entries, days 1 to 3
        // count as signed and day 4 does not.
        List<int> signDays = GameManager.GetSignDays();
        if (signDays == null)
            return false;
        for (int i = 0; i < signDays.Count; i++)
        {
            if ((i + 1) == day)
            {
                return true;
            }
        }
        return false;
    }

    //计算当前签到天数
    public void checkSignDay() {
        // Each stored entry is a day of the year. With 2 entries and neither equal to today,
        // curSignDay becomes 3. If one entry equals today, it stays at 2 and signing is blocked.
        List<int> signDays = GameManager.GetSignDays();
        if (signDays == null || signDays.Count == 0)
        {
            curSignDay = 1;
        }
        else {
            curSignDay = signDays.Count;
            DateTime now = DateTime.Today;
                //遍历判断今天是否签过
                for (int i = 0; i < signDays.Count; i++)
                {
                    if (signDays[i] == now.DayOfYear)
                    {
                        bSigned = true;
                    }
                }

                if (false == bSigned)
                {
                    curSignDay += 1;
                }
        }

        //当签到天数为8的时候重置签到数据
        if (curSignDay == 8)
        {
            GameData.dailyRecod = SimpleJson.SimpleJson.SerializeObject(new List<int>());//重置签到信息
            curSignDay = 1;
        }
    }

    public void OnCloseClick()
    {
        gdk_game_manager.PlaySound(AudioID.click);
        close();
    }

    
}
