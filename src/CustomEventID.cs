/*
 * Static CustomModel instances, each built from two strings and 0. They cover level stay time,
 * level completion, daily completions, level entry, pass, first pass, failure, pause, item use and
 * daily sign-in. The fields are public and writable.
 */
using UnityEngine;

public class CustomEventID
{
    //停留数据
    //统计进入关卡/退出关卡（包括主动退出失败关卡，退出主页面，通过关卡）停留的总时长，按关卡维度展开
    public static CustomModel StopLevel_Index_Time_Coin = new CustomModel("关卡解锁", "停留数据", 0);


    //关卡通过数据
    //统计每日通过（不重复）关卡的数量
    //统计每个关卡的平均通关时长（只记录通过的时间）
    //统计每个关卡的获取金币总量
    public static CustomModel EndLevel_Index_Time_Coin = new CustomModel("关卡通过", "通关数据", 0);

    //统计每日的总通关数量
    public static CustomModel EverydayEnd_Length = new CustomModel("每日通过率", "通关关卡数量", 0);

    //进入关卡
    public static CustomModel ENTER_GAME = new CustomModel("20000", "关卡星级", 0);

    //通过关卡
    public static CustomModel PASS_GAME = new CustomModel("20001", "关卡星级", 0);

    //第一次通关
    public static CustomModel FIRST_PASS_GAME = new CustomModel("20005", "关卡星级", 0);

    //失败
    public static CustomModel FAILED_GAME = new CustomModel("20002", "关卡星级", 0);

    //暂停关卡
    public static CustomModel PAUSE_GAME = new CustomModel("20003", "关卡星级", 0);

    //使用道具
    public static CustomModel USETOOL_GAME = new CustomModel("20004", "道具ID", 0);

    //每日签到
    public static CustomModel DAYLY_SIGN = new CustomModel("每日签到", "日期及连续天数", 0);



}
