using FrameWork.Scripts.Module;
using System.Diagnostics;
using System.Collections.Generic;
//此项为数据上报的统一接口
/// <summary>
/// 游戏关卡停留时间记录
/// </summary>
public class SDKSendEventManager
{
    //记录停留时间
    public static Stopwatch startTime = new Stopwatch();


    /// <summary>
    /// 关卡通过
    /// </summary>
    public static void unlockLevelEvent(int level,float score)
    {

    }
    public static void sendPlayGameEvent(string time)
    {
        // 1021 reports the level time in milliseconds as a string.
        SDKManager.SendEvent(1021, time);
    }
    /// <summary>
    /// 游戏关卡开始 - 用于计算关卡停留时间
    /// </summary>
    public static void startGameEvent(int level)
    {
        // Restart resets and starts in one step, so a level that never ended still gets a fresh
        // count here.
        startTime.Restart();
        SDKManager.SendEvent(1009, level.ToString());
    }
    /// <summary>
    /// 游戏关卡结束  - 用于计算关卡停留时间
    /// </summary>
    public static void endGameEvent(int level)
    {

        // If startGameEvent never ran, this reports 0 ms. The level argument is not included in
        // the report.
        startTime.Stop();
        sendPlayGameEvent(startTime.ElapsedMilliseconds.ToString());
    }
    /// <summary>
    /// 自定义数据上报事件
    /// </summary>
    /// <param name="module">发生的模块</param>
    /// <param name="mevent">发生事件</param>
    /// <param name="step">发生在哪一步</param>
    /// <param name="value">发生时候玩家系统携带值</param>
    public static void sendCustomEvent(string module, string mevent, int step, string value)
    {
        int customID = 1017;
        List<string> customEvt = new List<string>
      {
          module, mevent, step.ToString(), 0.ToString(), "null", value
      };
        SDKManager.SendEvent(customID, customEvt);
    }
}
