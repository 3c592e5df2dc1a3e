/*
 * Connects the game to the platform SDK. Init configures the platform and logs in; the login reply
 * stores the user and fetches the GM switch configuration, whose keys are parsed into the static
 * switch fields before the caller's callback runs. The remaining static methods wrap platform
 * modules for payment, video ads and screen queries. They also build pipe-separated report strings
 * that go to the platform through DoAction. Reporting reads the user stored at login, so it needs
 * the login reply to have arrived. All state lives in static fields shared by every caller.
 */
using System;
using System.Collections.Generic;
using static SDK.Scripts.App.GameSDK;
using SDK.Scripts.Plat;
using SimpleJson;
using UnityEngine;
using SDK.Scripts.Utils;
using Assets.Scripts.GDK;
using DG.Tweening;
using FrameWork.Scripts.Module;
using UnityEngine.SceneManagement;

public class SDKManager
{
    //sdk登录回调,存储返回的玩家信息
    static UserInfo _userInfo;
    //GM工具地址
    public static string GmPath = "https://web.example/game/mobile/stat/gameUnifySwitch";

    /// <summary>
    /// Parsed ad switch entries: empty until GetGMDataCallBack replaces the list, and GetAdSwitch
    /// falls back to a default entry when the GM key is missing or empty.
    /// </summary>
    public static List<AdSwitchModel> AdSwitchList = new List<AdSwitchModel>();
    public static List<VideoShareSwitchModel> VideoShareSwitchList = new List<VideoShareSwitchModel>();
    /// <summary>
    /// Object parsed from the GM functionClose value; empty before the reply and when the key is
    /// missing.
    /// </summary>
    public static JsonObject FuncSwitchList = new JsonObject();
    /// <summary>
    /// Object parsed from the GM checkHandle value; empty before the reply and when the key is
    /// missing.
    /// </summary>
    public static JsonObject AdInfoSwitch = new JsonObject();
    /// <summary>
    /// GM videoSwitch value; 0 before the reply and when the key is missing.
    /// </summary>
    public static int videoSwitch = 0;

    /// <summary>
    /// The callback runs once login answers and the GM request has answered (a failed request gives
    /// the default switches). If login never answers, it never fires.
    /// </summary>
    public static void Init(Action callback = null)
    {
        // 选择平台：谷歌的2399，传渠道前缀：google.
        var cfg = new SDKPlatCfg(35073, 100007);
        cfg.appKey = "YOUR_APP_KEY";
        cfg.domain = "platform.example";
        cfg.channel = "google.YOUR_CHANNEL_ID";
        GamePlat.Init(cfg);
        GamePlat.gamePlatEvent += delegate (string methonName, int code, string message)
        {
        };

        // 主动登录
        ModuleMgr.Module<GFW_Login>().Login(false, delegate (bool ret, UserInfo userInfo)
        {

            Debuger.Log("登录结果=" + userInfo.userId);
            Debug.Log("userId:" + userInfo.userId);
            // Stored before the GM request starts so customBaseInfo can read it; a SendEvent
            // before this point has no user to read.
            _userInfo = userInfo;
            LoginCallBack(callback);
        });

        //游戏界面锁住时是否还可以运行，-1为可以
        Screen.sleepTimeout = -1;
    }

    /// <summary>
    /// Chains the GM request to login: the callback fires only after GetGMDataCallBack has filled
    /// the static switches, because each parser that reports does so synchronously.
    /// </summary>
    public static void LoginCallBack(Action callback)
    {
        GetGMData(delegate (JsonObject GMData)
        {
            GetGMDataCallBack(GMData);
            callback?.Invoke();

        });
    }

    /// <summary>
    /// Feeds the same GM object to each parser. A missing key gives that parser's default (empty
    /// object, 0, or the default ad entry), so the empty object from a failed request leaves every
    /// switch at its default.
    /// </summary>
    public static void GetGMDataCallBack(JsonObject GMData)
    {

        GetAdSwitch(GMData, delegate (List<AdSwitchModel> adSwitchModelList)
        {
            // Clear empties the previous list object, so code still holding that reference sees it
            // empty; the field then points to the newly parsed list.
            AdSwitchList.Clear();
            AdSwitchList = adSwitchModelList;
            Debug.Log("获取开关数据：" + adSwitchModelList.Count + "条");

        });

        GetVideoShareSwitch(GMData, delegate (List<VideoShareSwitchModel> videoShareSwitchModelList)
        {

        });

        GetFuncSwitch(GMData, delegate (JsonObject funcSwitchList)
        {
            FuncSwitchList.Clear();
            FuncSwitchList = funcSwitchList;
            Debug.Log("获取开关数据：" + funcSwitchList.Count + "条");

        });


        GetAdInfoSwitch(GMData, delegate (JsonObject adInfoSwitch)
        {
            AdInfoSwitch.Clear();
            AdInfoSwitch = adInfoSwitch;

        });

        GetAdOpen(GMData, delegate (int videoSwitchValue)
        {
            videoSwitch = videoSwitchValue;

        });
    }

    //内购测试
    public static void ClickPay(int id, int count, string desc, string name, float price, Action<bool> cb)
    {
        Debuger.Log("支付测试");
        // The pay module receives a JSON object whose only key is extra.
        var argJson = new JsonObject();
        argJson.Add("extra", "testExtra");
        ModuleMgr.Module<GFW_Pay>().Pay(id, count, desc, name, price, argJson, delegate (bool ret, ItemInfo info)
        {
            Debuger.Log("支付结果 : " + ret);
            cb(ret);
        });
    }

    //视频广告测试
    public static void ClickAdvert(string adunitId, string sendAdType, Action<int> cb, string extrainfo = "")
    {
        // Two stages: the ad is created, and inside the creation reply it is shown; cb receives
        // the code from the show reply, not from creation.
        Debuger.Log("广告测试");
        //创建广告
        ModuleMgr.Module<GFW_Advert>().CreateAdvert(adunitId,
            (bool ret, string adId, string adType, string extra, JsonObject o) =>
            {
                Debuger.Log(string.Format("视频广告,创建结果:{0},广告类型:{1},参数:{2}", ret, adType, o));
                JsonObject adInfo = new JsonObject();
                // An empty extrainfo leaves adInfo as an empty object. Any other value must be a
                // JSON object string; it is parsed here and also passed unparsed as the last
                // argument to CreateAdvert.
                if (extrainfo != string.Empty)
                {
                    adInfo = SimpleJson.SimpleJson.DeserializeObject<JsonObject>(extrainfo);
                }
                ModuleMgr.Module<GFW_Advert>().ShowAdvert(adId, adInfo,
                (retCode, id, ext) =>
                {
                    Debuger.Log("播放视频广告结果 : " + id);
                    cb(retCode);
                });
            }, sendAdType, string.Empty, extrainfo);
    }

    //移除广告
    public static void RemoveAdvert(string adunitId, JsonObject extraJson)
    {
        ModuleMgr.Module<GFW_Advert>().RemoveAdvert(adunitId, extraJson);
    }

    //获取设计尺寸
    public static string GetDesignSize()
    {
        return ModuleMgr.Module<GFW_Advert>().GetDesignSize();
    }

    //获取设备缩放比例
    public static string GetScale()
    {
        return ModuleMgr.Module<GFW_Advert>().GetScale();
    }

    //获取是否刘海屏
    public static bool GetScreenShape(string _hexString = "")
    {
        // The platform's screen-shape value is a decimal number string; a non-empty _hexString
        // replaces it.
        string hexString = DoAction(platActionID.event_ScreenShape);
        if (_hexString != string.Empty)
        {
            hexString = _hexString;
        }
        gdk_game_manager.log("hexString = " + hexString, 20f);

        //转换为16进制
        string hexDigits = string.Format("{0:X}", int.Parse(hexString));
        string fillZero = "0X000000";
        // Pads to 8 characters by replacing the last hexDigits.Length characters of the template,
        // e.g. 16 → "10" → "0X0000" + "10" = "0X000010".
        string Hex_Result = fillZero.Remove(fillZero.Length - hexDigits.Length, hexDigits.Length) + hexDigits;

        gdk_game_manager.log("hexString type = " + Hex_Result, 20f);
        // Only 0X000010, 0X000100, 0X000011 and 0X000101 (decimal 16, 256, 17 and 257) return
        // true; 0X000000, 0X000001 and every other value return false.
        if (Hex_Result == "0X000000")
        {
            return false;
        }
        if (Hex_Result == "0X000001")
        {
            return false;
        }
        if (Hex_Result == "0X000010")
        {
            return true;
        }
        if (Hex_Result == "0X000100")
        {
            return true;
        }
        if (Hex_Result == "0X000011")
        {
            return true;
        }

        if (Hex_Result == "0X000101")
        {
            return true;
        }

        return false;
    }


    #region 配置获取

    //获取GM动态数据
    static void GetGMData(Action<JsonObject> callback)
    {
        //获取公参，用于拼接GM请求地址
        string url = DoAction(platActionID.actionGet_WebCommomUrlStr);
        // The platform returns the common query parameters, which are appended after ? to GmPath;
        // the parsed reply reaches callback through ReqGMWebData.
        ReqGMWebData(GmPath + "?" + url, callback);
    }

    //mainHandle发送行为ID到数据中心获取数据
    public static string DoAction(platActionID id, string str = "")
    {
        // Thin pass-through to GamePlat; both the GM query string and the data reports go through
        // it.
        return GamePlat.DoAction(id, str);
    }

    //请求GM动态配置
    public static void ReqGMWebData(string url, Action<JsonObject> callback)
    {
        // On HTTP failure the callback gets an empty object (the default switches); on a body that is
        // not a JSON object it is never called. Arguments after the delegate are method "GET", a flag
        // and a 10 timeout.
        HttpClient.Request(url, String.Empty, delegate (HttpClient.WebData data)
        {
            if (data.isSuccess)
            {
                JsonObject obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data.msg);
                if (obj != null)
                {
                    callback(obj);
                }
            }
            else
            {
                callback(new JsonObject());
            }

        }, "GET", true, 10);
    }

    //解析videosSwitch返回值
    public static void GetAdOpen(JsonObject GMData, Action<int> callback)
    {
        string str = string.Empty;
        string key = "videoSwitch";
        int newObj = 0;

        if (GMData.ContainsKey(key))
        {
            str = GMData[key].ToString();
        }

        // A missing key and a value that prints as empty both give 0; any other value must convert
        // with Convert.ToInt32, e.g. "1" → 1.
        if (str == string.Empty)
        {
            Debug.Log("没有拉取到GM配置.....");
        }
        else
        {
            newObj = System.Convert.ToInt32(str);
        }

        if (callback != null)
        {
            callback(newObj);
        }
    }

    //获取调整广告开关
    public static void GetAdInfoSwitch(JsonObject GMData, Action<JsonObject> callback)
    {
        string str = string.Empty;
        string key = "checkHandle";
        JsonObject newObj = new JsonObject();

        if (GMData.ContainsKey(key))
        {
            // The stored value is itself JSON text inside the GM object; ToString yields that
            // text, which must hold a JSON object for the parse below, while an empty string keeps
            // newObj empty.
            str = GMData[key].ToString();
        }

        if (str == string.Empty)
        {
            Debug.Log("没有拉取到GM配置.....");
        }
        else
        {
            newObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(str);
        }

        if (callback != null)
        {
            callback(newObj);
        }
    }

    //获取功能开关
    public static void GetFuncSwitch(JsonObject GMData, Action<JsonObject> callback)
    {
        string str = string.Empty;
        string key = "functionClose";
        JsonObject newObj = new JsonObject();

        if (GMData.ContainsKey(key))
        {
            str = GMData[key].ToString();
        }

        if (str == string.Empty)
        {
            Debug.Log("没有拉取到GM配置.....");
        }
        else
        {
            // Same scheme as GetAdInfoSwitch, for the functionClose key.
            newObj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(str);
        }

        if (callback != null)
        {
            callback(newObj);
        }
    }


    //解析获取视频分享跳转开关
    public static void GetVideoShareSwitch(JsonObject GMData, Action<List<VideoShareSwitchModel>> callback)
    {
    }


    //解析获取开关
    public static void GetAdSwitch(JsonObject GMData, Action<List<AdSwitchModel>> callback)
    {
        string str = string.Empty;
        string key = "AdSwitch";
        List<AdSwitchModel> newObj = new List<AdSwitchModel>();

        if (GMData.ContainsKey(key))
        {
            str = GMData[key].ToString();
        }

        // 如果GM工具拉取失败，则给出默认概率配置
        if (str == string.Empty)
        {
            // Default when the key is missing or empty: one entry with start 1, end 9999, odds
            // 0.5.
            str = "1,9999,0.5"; 
            Debug.Log("没有拉取到GM配置.....");
        }

        // Entries are joined by & and each one holds start,end,odds, e.g. "1,100,0.2&101,200,0.8"
        // gives two entries; an entry with fewer than three fields throws on indexing.
        string[] AdSwitchArray = gdk_utils.Split(str, "&");
        foreach (string item in AdSwitchArray)
        {
            string[] itemArray = gdk_utils.Split(item, ",");
            // odds is parsed with the invariant culture, so "0.5" reads the same on devices whose
            // locale uses a decimal comma.
            AdSwitchModel AdSwitch = new AdSwitchModel()
            {
                start = int.Parse(itemArray[0]),
                end = int.Parse(itemArray[1]),
                odds = float.Parse(itemArray[2], System.Globalization.CultureInfo.InvariantCulture)
            };
            newObj.Add(AdSwitch);
        }

        if (callback != null)
        {
            callback(newObj);
        }
    }
    #endregion

    #region 数据上报相关

    /// <summary>
    /// 收集基础信息
    /// </summary> 
    static string customBaseInfo(int id)
    {
        // The device type is always reported as android; the PC value is overwritten.
        string deviceType = "PC";

        // 移动设备判定安卓ios
        deviceType = "android";

        // Reads the user stored at login; before the login reply _userInfo is null and this
        // throws.
        int uid = _userInfo.userId;
        long timeExpire = _userInfo.timeExpire;

        // With uid 42, timeExpire 5000 and id 1009 this yields H5GC|android|5000|42|1009.
        return string.Format("H5GC|{0}|{1}|{2}|{3}", deviceType, timeExpire, uid, id);
    }

    /// <summary>
    /// 自定义数据上报
    /// </summary>
    public static void SendEvent(int id, string str)
    {
        string baseInfo = customBaseInfo(id);
        // The payload becomes one more pipe field; a str that contains | adds further fields.
        baseInfo = baseInfo + "|" + str;

        Debug.Log(">>>SendEvent:" + baseInfo);
        DoAction(platActionID.actionReportGameData, baseInfo);
    }

    /// <summary>
    /// 支持特殊的数据接入
    /// </summary>
    public static void SendEvent(int id, List<string> data)
    {
        string baseInfo = customBaseInfo(id);

        // Each list item becomes its own pipe field, in order; an empty list sends only the base
        // info.
        for (int i = 0; i < data.Count; i++)
        {
            string str = data[i];
            baseInfo = baseInfo + "|" + str;
        }

        Debug.Log(">>>SendEvent:" + baseInfo);
        DoAction(platActionID.actionReportGameData, baseInfo);
    }
    #endregion
}
