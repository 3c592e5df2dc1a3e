/*
 * Loads text from Resources or StreamingAssets. gdk_www is a lazily created singleton. Its
 * constructor spawns a "[wwwNode]" GameObject that survives scene loads and carries
 * gdk_www_component, which can start coroutines and read files. StreamingAssets paths containing
 * "://" are fetched with WWW; all others are read directly from disk.
 */
using System;
using System.Collections;
using System.IO;
using LitJson;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_www
    {

        /// <summary>
        /// Read once when the type is initialised; toPath combines every loadJson path with it.
        /// </summary>
        public static string filepath = Application.streamingAssetsPath;
        public static gdk_www _instance = null;

        public static gdk_www Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new gdk_www();
                }
                return _instance;

            }
            set
            {
                _instance = value;
            }


        }
        private gdk_www_component wwwComponent;

        public gdk_www()
        {
            GameObject node =
                new GameObject();
            node.name = "[wwwNode]";
            UnityEngine.Object.DontDestroyOnLoad(node);
            wwwComponent =
                node.AddComponent<gdk_www_component>();
        }


        /// <summary>
        /// Resources.Load takes a path without an extension, so everything from the first dot
        /// onward is cut off: "cfg/a.json" becomes "cfg/a", and "a.b.txt" becomes "a". Returns null
        /// when no TextAsset is found.
        /// </summary>
        public string loadTextAsset(string path)
        {
            string folderPath = null;
            char[] charArray = path.ToCharArray();
            for (int i = 0; i < charArray.Length; i++)
            {
                if (charArray[i].ToString().Equals("."))
                {
                    folderPath = path.Substring(0, i);
                    break;
                }
            }
            if (string.IsNullOrEmpty(folderPath))
            {
                folderPath = path;
            }
            TextAsset s = Resources.Load(folderPath) as TextAsset;
            if (s)
            {
                return s.text;
            }
            return null;
        }

        public string loadJson(string path)
        {
            string url = toPath(path);
            Debug.Log("__X__:" + url);
            // A path with a URL scheme, such as the jar: URL used on Android, cannot be read
            // through File. WWW is used instead, and the loop polls isDone until the download
            // ends, blocking the caller in the meantime.
            if (url.Contains("://"))
            {
                Debug.Log("__X_:" + url);
                WWW www = new WWW(url);
                while (true)
                {
                    if (www.isDone)
                    {
                        break;
                    }
                }
                return www.text;
            
            }

            return File.ReadAllText(url);
        }


        private string toPath(string path)
        {
            return Path.Combine(filepath, path);
        }
    }


    public class gdk_www_component : MonoBehaviour
    {

        public void startCoroutine(IEnumerator routine)
        {
            StartCoroutine(routine);
        }

        public TextAsset readResources(string fileName)
        {
            var result = Resources.Load(fileName) as TextAsset;
            if (result) Debug.Log("Resource:" + result.text);
            return result;
        }


        public void readStreamingAssets(string fileName)
        {
            var path = Path.Combine(Application.streamingAssetsPath, fileName);
            if (path.Contains("://"))
            {
                Debug.Log("Android Path" + path);
                StartCoroutine(readMessage(path));
            }
            else
            {
                var result = File.ReadAllText(path);
                Debug.Log("PC / ios Path：" + path);
                Debug.Log("PC / ios StreamingAssets" + result);
            }
        }

        private IEnumerator readMessage(string path)
        {
            var www = new WWW(path);
            yield return www;
            Debug.Log("Android StreamAssets:" + www.text);
            var resultJ = www.text;
        }
    }
}
