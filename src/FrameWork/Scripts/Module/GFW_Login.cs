/*
 * Runs platform login and hands the parsed user to a single stored callback. Login stores the
 * callback and starts GameSDK.GamePlat.Login, and the result arrives later through the
 * gamePlatEvent subscription made in the constructor. OnEventBack treats a login as successful
 * only when the event code is BACK_SUCCESS and ParseLoginMsg accepts the JSON payload.
 */
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using SimpleJson;
using System;
using UnityEngine;

namespace FrameWork.Scripts.Module
{
    public class GFW_Login : BaseModule
    {
        public delegate void LoginFunc(bool ret, UserInfo userInfo);

        private enum CallBackCode
        {
            BACK_FAILED = 0,
            BACK_SUCCESS = 1,
            BACK_CANCLE = 2
        }

        /// <summary>
        /// This callback is not cleared after it runs, so later login events also reach it until
        /// Login replaces it. Calling Login with a null cb removes it.
        /// </summary>
        private LoginFunc _loginBack;
    
        private UserInfo _userInfo;
        public GFW_Login()
        {
            _userInfo = new UserInfo();
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        /// <summary>
        /// A cancel code (2) counts as a failure, the same as 0. The callback always gets the
        /// shared _userInfo instance, even when the login failed.
        /// </summary>
        private void OnEventBack(string methonName, int code, string data)
        {
            if (methonName.Equals("login"))
            {

                bool bret = (code == (int)CallBackCode.BACK_SUCCESS);

                if (bret)
                {
                    if (ParseLoginMsg(data))
                    {
                        Debuger.LogDebug("登录成功:" + _userInfo.userId);
                    }
                    else
                    {
                        bret = false;
                        Debuger.LogDebug("登录失败");
                    }



                }
                else
                {
                    bret = false;
                    Debuger.LogDebug("登录失败:" + data);
                }

                if (_loginBack != null)
                    _loginBack(bret, _userInfo);
            }
        }
        /// <summary>
        /// The payload must also contain ret equal to 1. A missing ret stays -1 and is rejected.
        /// _userInfo is reused across logins, so each field whose key is absent keeps the value
        /// from the earlier login or the value set when the object was created.
        /// </summary>
        protected  bool ParseLoginMsg(string loginMsg)
        {
            JsonObject js = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(loginMsg);
            if (js != null)
            {
                int ret = -1;
                if (js.ContainsKey("ret"))
                {
                    ret = Util.string2int(js["ret"].ToString());
                }

                if (ret != 1)
                {
                    Debuger.LogDebug("login plat faild ret = " + ret);
                    return false;
                }
                if (js.ContainsKey("userId"))
                    _userInfo.userId = Util.string2int(js["userId"].ToString());

                if (js.ContainsKey("time"))
                    _userInfo.timeExpire = Util.string2long(js["time"].ToString());

                // Only the exact value "F" maps to 0. Any other value, including empty, maps to 1.
                if (js.ContainsKey("gender"))
                    _userInfo.gender = js["gender"].ToString() == "F" ? 0 : 1;

                if (js.ContainsKey("accountName"))
                    _userInfo.nickName = js["accountName"].ToString();

                if (js.ContainsKey("icon"))
                    _userInfo.headIndex = Util.string2int(js["icon"].ToString());

                if (js.ContainsKey("iconUrl"))
                    _userInfo.picUrl = js["iconUrl"].ToString();

                if (js.ContainsKey("deviceToken"))
                    _userInfo.deviceToken = js["deviceToken"].ToString();

                if (js.ContainsKey("platCoin"))
                    _userInfo.platCoin = Util.string2float(js["platCoin"].ToString());

                _userInfo.loginInfo = js;

                return true;
            }

            return false;
        }


        /// <summary>
        /// 登录
        /// </summary>
        public void Login(bool isGuest,LoginFunc cb = null)
        {
            _loginBack = cb;
            LoginWeb(isGuest);
        }



        private void LoginWeb(bool isGuest)
        {
            GameSDK.GamePlat.Login(isGuest);
        }
   
    }
}
