using System.IO;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Static facade the game calls for events, sounds, loading, scenes and UI.
    /// </summary>
    public class gdk_game_manager
    {
        #region 事件
        // Forwarded to gdk_EventManager.Instance.
        public static void AddEventListener(string evt, Callback handler)
        {
            gdk_EventManager.Instance.AddEventListener(evt, handler);
        }
        public static void AddEventListener<T>(string evt, Callback<T> handler)
        {
            gdk_EventManager.Instance.AddEventListener(evt, handler);
        }
        public static void AddEventListener<T, U>(string evt, Callback<T, U> handler)
        {
            gdk_EventManager.Instance.AddEventListener(evt, handler);
        }
        public static void RemoveEventListener(string evt, Callback handler)
        {
            gdk_EventManager.Instance.RemoveEventListener(evt, handler);
        }
        public static void RemoveEventListener<T>(string evt, Callback<T> handler)
        {
            gdk_EventManager.Instance.RemoveEventListener(evt, handler);
        }
        public static void RemoveEventListener<T, U>(string evt, Callback<T, U> handler)
        {
            gdk_EventManager.Instance.RemoveEventListener(evt, handler);
        }
        public static void DispachEvent(string evt)
        {
            gdk_EventManager.Instance.DispachEvent(evt);
        }
        public static void DispachEvent<T>(string evt, T arg1)
        {
            gdk_EventManager.Instance.DispachEvent(evt, arg1);
        }
        public static void DispachEvent<T, U>(string evt, T arg1, U arg2)
        {
            gdk_EventManager.Instance.DispachEvent(evt, arg1, arg2);
        }
        #endregion

        #region 声音
        /// <summary>
        /// One AudioSource on a persistent "[audioNode]" object plays every sound as a one-shot.
        /// </summary>
        private static AudioSource audioSource;

        public static void PlaySound(string audioPath)
        {
            if (audioSource == null)
            {
                GameObject node = new GameObject("[audioNode]");
                Object.DontDestroyOnLoad(node);
                audioSource = node.AddComponent<AudioSource>();
            }
            audioSource.PlayOneShot(Resources.Load<AudioClip>(audioPath));
        }
        public static void PlayHitSound()
        {
            PlaySound(AudioID.hit);
        }
        public static void PlaySheXianSound()
        {
            PlaySound(AudioID.shexian);
        }
        #endregion

        #region 加载
        public static GameObject loadPrefab(string resPath)
        {
            return gdk_load.loadPrefab(resPath);
        }
        // Null when no sprite is at resPath.
        public static Sprite loadSprite(string resPath)
        {
            return Resources.Load<Sprite>(resPath);
        }
        /// <summary>
        /// Reads relPath under StreamingAssets and maps it with JsonUtility. A missing file gives
        /// the default (null), since gdk_www.loadJson throws on it.
        /// </summary>
        public static T loadJsonS<T>(string relPath)
        {
            string json;
            try
            {
                json = gdk_www.Instance.loadJson(relPath);
            }
            catch (IOException)
            {
                return default(T);
            }
            return JsonUtility.FromJson<T>(json);
        }
        #endregion

        #region 场景与界面
        public static void loadScene(string sceneId)
        {
            gdk_scene_manager.loadScene(sceneId);
        }
        public static void blackScene()
        {
            gdk_scene_manager.blackScene();
        }
        public static void showPanel(string id)
        {
            gdk_scene_manager.addPanel(loadPrefab(id));
        }
        // The callback receives the item after it is on the alert layer.
        public static void showAlert(string id, Callback<GameObject> cb)
        {
            GameObject item = loadPrefab(id);
            gdk_scene_manager.addAlert(item);
            cb(item);
        }
        public static void showSetting(string id)
        {
            gdk_setting_manager.show(id);
        }
        public static void showDebug(string id)
        {
            gdk_scene_manager.addDebug(loadPrefab(id));
        }
        // A toast on the message layer, gone after 2 s.
        public static void message(string text)
        {
            Text toast = gdk_utils.NewText();
            toast.text = text;
            gdk_scene_manager.addMessage(toast.gameObject);
            Object.Destroy(toast.gameObject, 2f);
        }
        // Console log plus an on-screen line on the log layer for time seconds.
        public static void log(string msg, float time = 2f)
        {
            Debug.Log(msg);
            gdk_scene_manager.addLog(msg, time);
        }
        #endregion
    }
}
