/*
 * Sends advert requests to the platform and routes the asynchronous results back to per-placement
 * callbacks. CreateAdvert and ShowAdvert serialize a JSON request, store the callback under the
 * adunitId string, and call GameSDK.GamePlat.DoAction. The results arrive through the
 * gamePlatEvent subscription made in the constructor, where OnEventBack matches the echoed
 * placementId to a stored callback. Create callbacks are removed once their result arrives, but
 * show callbacks stay registered.
 */
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using SimpleJson;
using System.Collections.Generic;
using UnityEngine;

namespace FrameWork.Scripts.Module
{
    public class GFW_Advert : BaseModule
    {


        /// <summary>
        /// Each read calls the platform and parses its reply again, so every access costs a round
        /// trip and returns a new object.
        /// </summary>
        public JsonObject CacheAdvert { get { return (JsonObject)SimpleJson.SimpleJson.DeserializeObject(GameSDK.GamePlat.DoAction(platActionID.action_GetAdvertType, string.Empty)); } }





        public delegate void CreateAdvertFunc(bool ret,string adId,string adType,string extra,JsonObject obj);


        public delegate void ShowAdvertFunc(int ret, string adId,JsonObject obj);



        /// <summary>
        /// Pending create callbacks keyed by the id string exactly as the caller passed it, one
        /// slot per id, so a second request for the same id replaces the first callback.
        /// </summary>
        public  Dictionary<string, CreateAdvertFunc> _adVertList = new Dictionary<string,CreateAdvertFunc>();



        /// <summary>
        /// Show callbacks are keyed the same way and are never removed here, so one registration
        /// receives every later show result for that id.
        /// </summary>
        public Dictionary<string, ShowAdvertFunc> _adVertResultList = new Dictionary<string, ShowAdvertFunc>();


        public GFW_Advert()
        {
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        /// <summary>
        /// Callbacks are found by the ToString of the echoed placementId. The request sends
        /// int.Parse(adunitId), so a caller key of "01001" goes out as 1001, comes back as "1001"
        /// and finds no callback, while a key of "1001" matches.
        /// </summary>
        private void OnEventBack(string methonName, int code, string data)
        {
           

            if (methonName.Equals("action"))
            {
                JsonObject obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);
                switch (code)
                {
                    case (int)platEvent.event_CreateAdvert:
                        Assets.Scripts.GDK.gdk_game_manager.log("回调+：event_CreateAdvert");

                        if (obj!=null&&obj.ContainsKey("placementId"))
                        {
                        string adId = obj["placementId"].ToString();
                                    CreateAdvertFunc acb;
                                    _adVertList.TryGetValue(adId, out acb);
                                    // A ret of exactly 1 means the create succeeded. The adType
                                    // and callbackExtra values are read only when a callback
                                    // exists.
                                    if(acb!=null)
                                        acb(int.Parse(obj["ret"].ToString())==1,adId, obj["adType"].ToString(), obj["callbackExtra"].ToString(),obj);
                                    else
                                    {
                                        Debuger.LogWarning("拉取广告成功,但是不存在回调");
                                    }

                                    // The entry is removed after the callback runs, even when none
                                    // was found. A callback that registers the same id again from
                                    // inside itself loses that new entry here.
                                    _adVertList.Remove(adId);
                                Assets.Scripts.GDK.gdk_game_manager.log("存在 移除广告监听");

                        }
                        else
                        {
                            Debuger.Log("拉取广告失败,广告ID(场景)不存在");
                            Assets.Scripts.GDK.gdk_game_manager.log("拉取广告失败,广告ID(场景)不存在");
                        }

                        break;
                case (int)platEvent.event_ShowAdvert:

                        Assets.Scripts.GDK.gdk_game_manager.log("回调+event_ShowAdvert");

                        if (obj != null && obj.ContainsKey("placementId"))
                        {
                            string adId = obj["placementId"].ToString();

                            ShowAdvertFunc cb;
                            _adVertResultList.TryGetValue(adId, out cb);
                            if(cb!=null)
                                cb(int.Parse(obj["ret"].ToString()), adId, obj);
                            else
                            {
                                Debuger.Log("展示广告结果回调不存在");
                            }

                            Assets.Scripts.GDK.gdk_game_manager.log("存在");

                        }
                        else
                        {
                            Debuger.Log("展示广告结果:广告ID(场景)不存在");
                            Assets.Scripts.GDK.gdk_game_manager.log("拉取广告失败,广告ID(场景)不存在");
                        }
                        break;
                    default:
                        break;

                }
            }
        }

        //创建广告
        public void CreateAdvert(string adunitId, CreateAdvertFunc cb, string adType, string appExtra = "testAppExtra", string extraInfo = "")
        {


            // int.Parse runs before the callback is stored, so a non-numeric adunitId throws
            // FormatException and leaves no callback behind.
            JsonObject json = new JsonObject();
            json.Add("appAdTypes", adType); //创建什么类型的广告
            json.Add("placementId", int.Parse(adunitId));//广告位id
            json.Add("appExtra", appExtra);  //自定义信息，透传
            json.Add("extraInfo",extraInfo);


            // A null cb keeps any callback already stored for this id. Registering before DoAction
            // lets a result raised during that call still find it.
            if(cb!=null)
            _adVertList[adunitId] = cb;


            string msg = SimpleJson.SimpleJson.SerializeObject(json);

            Debuger.Log("请求创建广告:" + msg);


            GameSDK.GamePlat.DoAction(platActionID.action_CreateAdvert, msg);
        }

        //展示广告
        public void ShowAdvert(string adunitId,JsonObject adInfo, ShowAdvertFunc cb)
        {
            // The caller's adInfo is changed in place: it gains placementId and is sent as the
            // whole request.
            if (adInfo == null)
                adInfo = new JsonObject();

            adInfo.Add("placementId", int.Parse(adunitId));



            if (cb != null)
                _adVertResultList[adunitId] = cb;


            string msg = SimpleJson.SimpleJson.SerializeObject(adInfo);
            Debuger.Log("请求展示广告:" + msg);


            GameSDK.GamePlat.DoAction(platActionID.action_ShowAdvert, msg);
        }


        //移除广告
        public   void RemoveAdvert(string adunitId, JsonObject adInfo)
        {
            if (adInfo == null)
                adInfo = new JsonObject();

            // This request sends placementId as the caller's string, without parsing it, and
            // registers no callback.
            adInfo.Add("placementId", adunitId);
            string msg = SimpleJson.SimpleJson.SerializeObject(adInfo);

            Debuger.Log("移除广告:" + msg);
            GameSDK.GamePlat.DoAction(platActionID.action_RemoveAdvert, msg);
        }


        public string GetDesignSize()
        {
            return GameSDK.GamePlat.DoAction(platActionID.actionMobileResolution, string.Empty);
        }


        public string GetScale()
        {
            return GameSDK.GamePlat.DoAction(platActionID.atction_GetDesignSize, string.Empty);
        }
    }
}
