// Stand-in for the phone platform SDK behind SDK.Scripts.Plat.IGamePlat (sign-in, billing, ads,
// event reports). It answers as the native side does: a message "OnCallBack" to the registered
// object, {"method": "login"|"pay"|"action", "code": n, "data": "<json text>"}.
using System;
using System.Collections.Generic;
using SDK.Scripts.Plat;
using SimpleJson;
using UnityEngine;

namespace UnityStandIn
{
    public class PhonePlatform : IGamePlat
    {
        /// <summary>
        /// Pay answers paid (code 1) only when a test sets this; otherwise unpaid (code 0).
        /// </summary>
        public bool answerPaid = false;

        /// <summary>
        /// Every reported event (actionReportGameData), as the game sent it.
        /// </summary>
        public List<string> events = new List<string>();

        /// <summary>
        /// The "ret" of every ad show answer: 1 shown (the default), 2 cancelled, anything else failed; only a test's own call changes it.
        /// </summary>
        public int adResult = 1;

        /// <summary>
        /// Every action the game asked for, as "&lt;action id&gt; &lt;text&gt;".
        /// </summary>
        public List<string> actions = new List<string>();

        private string _listener;
        private SDKPlatCfg _cfg;

        public void RegisterListing(string objectName)
        {
            Console.WriteLine("[platform] register " + objectName);
            _listener = objectName;
        }

        public void Init(SDKPlatCfg gameCfg)
        {
            Console.WriteLine("[platform] init " + gameCfg.gameId + " " + gameCfg.platId + " " + gameCfg.channel);
            _cfg = gameCfg;
        }

        public void Login(bool isGuest)
        {
            Console.WriteLine("[platform] login");
            var user = new JsonObject();
            user.Add("ret", 1);
            user.Add("userId", 10001);
            user.Add("time", DateTimeOffset.UtcNow.ToUnixTimeSeconds());
            user.Add("gender", "M");
            user.Add("accountName", "LocalPlayer");
            user.Add("icon", 0);
            user.Add("iconUrl", "");
            user.Add("deviceToken", "local");
            user.Add("platCoin", 0);
            Answer("login", 1, SimpleJson.SimpleJson.SerializeObject(user));
        }

        public void Pay(string payInfo)
        {
            Console.WriteLine("[platform] pay " + payInfo + (answerPaid ? " -> paid" : " -> unpaid"));
            Answer("pay", answerPaid ? 1 : 0, payInfo);
        }

        public string DoAction(platActionID id, string str = "")
        {
            Console.WriteLine("[platform] action " + (int)id + " " + id + " " + str);
            actions.Add((int)id + " " + str);
            switch (id)
            {
                case platActionID.actionMobileResolution:
                    return "720x1280";
                case platActionID.atction_GetDesignSize:
                    return "{\"scale\":1}";
                case platActionID.actionGet_WebCommomUrlStr:
                    return "gameId=" + _cfg.gameId + "&platId=" + _cfg.platId + "&channel=" + _cfg.channel;
                case platActionID.event_ScreenShape:
                    return "0";
                case platActionID.action_CreateAdvert:
                {
                    var ask = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(str);
                    var ad = new JsonObject();
                    ad.Add("placementId", ask["placementId"]);
                    ad.Add("ret", 1);
                    ad.Add("adType", ask["appAdTypes"]);
                    ad.Add("callbackExtra", ask["appExtra"]);
                    Answer("action", (int)platEvent.event_CreateAdvert, SimpleJson.SimpleJson.SerializeObject(ad));
                    return string.Empty;
                }
                case platActionID.action_ShowAdvert:
                {
                    var ask = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(str);
                    var ad = new JsonObject();
                    ad.Add("placementId", ask["placementId"]);
                    ad.Add("ret", adResult);
                    Answer("action", (int)platEvent.event_ShowAdvert, SimpleJson.SimpleJson.SerializeObject(ad));
                    return string.Empty;
                }
                case platActionID.actionReportGameData:
                    Console.WriteLine("[platform] event " + str.Split('|')[4] + " " + str);
                    events.Add(str);
                    return string.Empty;
                default:
                    return string.Empty;
            }
        }

        private void Answer(string method, int code, string data)
        {
            Console.WriteLine("[platform] answer " + method + " " + code + (method == "action" ? " " + (platEvent)code : "") + " " + data);
            var msg = new JsonObject();
            msg.Add("method", method);
            msg.Add("code", code);
            msg.Add("data", data);
            GameObject.Find(_listener).SendMessage("OnCallBack", SimpleJson.SimpleJson.SerializeObject(msg));
        }
    }
}
