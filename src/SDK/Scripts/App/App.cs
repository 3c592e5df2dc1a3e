/*
 * Hosts the SDK as one persistent Unity GameObject: CreateSDK spawns an object carrying App, and
 * the first App to wake becomes the singleton while any later copy destroys its own GameObject. On
 * waking, it routes Debuger log calls to Unity's console by method name and answers Prefs get and
 * set requests with PlayerPrefs. Each frame, Update calls Common.SendMessageByMainThread on
 * Unity's main thread. OnCallBack logs an incoming string and hands it to GameSDK.GamePlat.
 */
using System.Text;
using SDK.Scripts.Utils;
using UnityEngine;

namespace SDK.Scripts.App
{
    public class App : MonoBehaviour
    {
        private static App _instace;

        public static App Instance
        {
            get
            {
                return _instace;
            }
        }

        /// <summary>
        /// 创建SDK游戏对象
        /// </summary>
        /// <param name="sdkName"></param>
        public static void CreateSDK(string sdkName)
        {
            // The object takes sdkName as its name; Unity runs Awake inside AddComponent, so
            // Instance is set, or the new object destroyed, before this returns.
            GameObject sdk = new GameObject();
            sdk.name = sdkName;
            sdk.AddComponent<App>();
        }

        private static void Log(object msg)
        {
            UnityEngine.Debug.Log(msg);
        }

        private static void LogWarning(object msg)
        {
            UnityEngine.Debug.LogWarning(msg);
        }

        private static void LogError(object msg)
        {
            UnityEngine.Debug.LogError(msg);
        }

        private static void setItem(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        private static string getItem(string key, string value)
        {
            return PlayerPrefs.GetString(key, value);
        }

        private void Awake()
        {
            // A second App, for example from a repeated CreateSDK call, removes its whole
            // GameObject and returns before subscribing, so the handlers below are attached once.
            if (_instace != null)
            {
                Destroy(this.gameObject);
                return;
            }
            DontDestroyOnLoad(this.gameObject);
            _instace = this;

            UnityEngine.Debug.Log("启动SDK");
            // 绑定日志调试事件
            Debuger.debugerEvent += delegate(string methonName, object msg)
            {
                // Both log and logDebug map to Debug.Log; any other method name is ignored.
                switch (methonName)
                {
                    case "log":
                    case "logDebug":
                        Log(msg);
                        break;
                    case "logWarning":
                        LogWarning(msg);
                        break;
                    case "logError":
                        LogError(msg);
                        break;
                    default:
                        break;
                }
            };
            UnityEngine.Debug.Log("开启日志调试系统");
            //PlayerPrefs缓存绑定
            Prefs.PrefsEvent += delegate (string type, string key, string value)
            {

                // SET stores the value and returns an empty string; GET returns the stored string,
                // or the passed value as a default when the key is absent; any other type returns
                // empty.
                if (type == "SET")
                {
                    setItem(key, value);
                }
                else if(type == "GET")
                {
                    return getItem(key, value);
                }
                return string.Empty;
            };
        }
        private void Update()
        {
            Common.SendMessageByMainThread();
        }

        private void OnCallBack(string msg)
        {
            Debuger.Log("回调成功 " + msg);
            GameSDK.GamePlat.OnCallBack(msg);
        }
    }
}
