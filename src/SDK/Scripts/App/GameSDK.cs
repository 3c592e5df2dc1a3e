using System;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SDK.Scripts.Utils;
using SimpleJson;

namespace SDK.Scripts.App
{
    /// <summary>
    /// Entry to the platform SDK: the platform facade and the SDK module registry.
    /// </summary>
    public static class GameSDK
    {
        public static class GamePlat
        {
            public delegate void GamePlatDelegate(string methonName, int code, string data);

            /// <summary>
            /// Raised on the main thread (through Common's queue) for every reply of the platform.
            /// methonName is "login", "pay" or "action"; for "action" code is a platEvent value.
            /// </summary>
            public static event GamePlatDelegate gamePlatEvent;

            /// <summary>
            /// The platform implementation, handed in by the host before Init.
            /// </summary>
            public static IGamePlat plat;

            /// <summary>
            /// Name of the object the platform sends its replies to (OnCallBack).
            /// </summary>
            private const string SDK_NAME = "GameSDK";

            public static void Init(SDKPlatCfg cfg)
            {
                App.CreateSDK(SDK_NAME);
                plat.RegisterListing(SDK_NAME);
                plat.Init(cfg);
            }

            public static void Login(bool isGuest)
            {
                plat.Login(isGuest);
            }

            public static void Pay(string payJson)
            {
                plat.Pay(payJson);
            }

            public static string DoAction(platActionID id, string str)
            {
                return plat.DoAction(id, str);
            }

            /// <summary>
            /// The platform's reply: {"method": name, "code": number, "data": text}.
            /// </summary>
            public static void OnCallBack(string msg)
            {
                JsonObject obj = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(msg);
                string method = obj["method"].ToString();
                int code = Convert.ToInt32(obj["code"]);
                string data = obj["data"].ToString();
                Common.ChildThreadCall(() =>
                {
                    if (gamePlatEvent != null)
                        gamePlatEvent(method, code, data);
                });
            }
        }

        /// <summary>
        /// One registry of all SDK modules (every IModule class), created on first use.
        /// </summary>
        public static class ModuleMgr
        {
            private static ModuleManager _manager;

            public static T Module<T>()
            {
                if (_manager == null)
                    _manager = new ModuleManager();
                return _manager.Module<T>();
            }
        }
    }
}
