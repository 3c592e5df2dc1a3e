/*
 * Keeps the root object of the current scene and a history of scenes loaded by name, and loads
 * scenes through Unity's SceneManager. Every load clears the stored root, and it stays null until
 * loadEndScene receives the new root. loadEndScene then rebuilds the UI stack: it finds the
 * "Canvas" object, gives it a fresh gdk_canvas, creates a "layer" plane under it, and creates one
 * child plane per layer type at its own depth. Each plane is handed to its gdk_baseLayer
 * singleton. The add/del pairs then forward items to those layers, so they rely on loadEndScene
 * having run for the current scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Assets.Scripts.GDK
{
    public class gdk_scene_manager
    {
        /// <summary>
        /// Set only by loadEndScene and reset to null by every load call, so between a load and the
        /// end of that scene's setup it holds no root.
        /// </summary>
        private static GameObject Scene;

        private static GameObject canvas;
        private static RectTransform GUILayer;

        // 重写本方法, 防止泛型模式
        public static GameObject getScene()
        {
            // A null here means a load was requested and loadEndScene has not yet run; the method
            // logs and returns null rather than an old root.
            if (Scene == null)
            {
                Debug.Log("禁止在Awake未完成时获取Scene=Null");
                return null;
            }
            return Scene;
        }

        /// <summary>
        /// History of scenes loaded by name, with the most recent last; blackScene walks back
        /// through it, and loads by index are not recorded.
        /// </summary>
        static List<string> sceneList = new List<string>();

        // 加载原始场景
        public static void loadScene(string sceneName)
        {
            Scene = null;
            Debug.Log(">>>Canvas loadScene scene " + sceneName);
            // Removing before adding moves a name that was already visited to the end, so each
            // name appears once: with [A, B, C], loading B gives [A, C, B].
            sceneList.Remove(sceneName);
            sceneList.Add(sceneName);
            SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
        }
        /// <summary>
        /// Drops the current entry and reloads the one before it without pushing it again: [A, B]
        /// becomes [A] and A is loaded; with one entry or none, build index 0 is loaded.
        /// </summary>
        public static void blackScene()
        {
            Scene = null;
            if (sceneList.Count > 0)
            {
                sceneList.RemoveAt(sceneList.Count - 1);
            }
            if (sceneList.Count > 0)
            {
                SceneManager.LoadScene(sceneList[sceneList.Count - 1], LoadSceneMode.Single);
            }
            else
            {
                loadScene(0);
            }
        }
        /// <summary>
        /// Loads by build index and leaves sceneList untouched, so blackScene never returns to
        /// scenes opened this way.
        /// </summary>
        public static void loadScene(int sceneIndex)
        {
            Scene = null;
            Debug.Log(">>>Canvas loadScene sceneIndex " + sceneIndex);
            SceneManager.LoadScene(sceneIndex, LoadSceneMode.Single);
        }
        //原始场景加载完毕
        public static void loadEndScene(GameObject _scene)
        {
            // The root is stored before the layers are built, so getScene already returns it while
            // initLayer runs.
            Scene = _scene;
            initLayer();
            Application.targetFrameRate = 60; // 锁60帧
            Debug.Log("Canvas initLayer");
        }
        //初始化层级
        private static void initLayer()
        {
            // The canvas is looked up by object name; if it is missing, the message is logged and
            // the layer planes are still created with canvas as null.
            canvas = GameObject.Find("Canvas");
            if (canvas == null)
            {
                Debug.Log("Canvas 节点不存在");
            }
            else
            {
                // Removes any gdk_canvas left on the canvas and attaches a new instance for the
                // newly loaded scene.
                GameObject.Destroy(canvas.GetComponent<gdk_canvas>());
                canvas.AddComponent<gdk_canvas>();
            }

            instantiateGUILayer();
            initLayerPanels();
            addInfo();
        }
        //创建GUI层
        private static void instantiateGUILayer()
        {
            GUILayer = gdk_utils.NewPlane(canvas, "layer");
        }
        //创建面板
        private static void initLayerPanels()
        {
            // Each layer plane is placed at z = -index * 20, so floorLayer sits at -20 and
            // logLayer at -320; indices 2 and 4 are not used.
            gdk_baseLayer<gdk_floorLayer>.Instance.setNode(instantiatePanel(UIBoxType.floorLayer, 1));
            gdk_baseLayer<gdk_menuLayer>.Instance.setNode(instantiatePanel(UIBoxType.menuLayer, 3));
            gdk_baseLayer<gdk_panelLayer>.Instance.setNode(instantiatePanel(UIBoxType.panelLayer, 5));
            gdk_baseLayer<gdk_popMenuLayer>.Instance.setNode(instantiatePanel(UIBoxType.popMenuLayer, 6));
            gdk_baseLayer<gdk_settingLayer>.Instance.setNode(instantiatePanel(UIBoxType.settingLayer, 7));
            gdk_baseLayer<gdk_alertLayer>.Instance.setNode(instantiatePanel(UIBoxType.alertLayer, 8));
            gdk_baseLayer<gdk_messageLayer>.Instance.setNode(instantiatePanel(UIBoxType.messageLayer, 9));
            gdk_baseLayer<gdk_guideLayer>.Instance.setNode(instantiatePanel(UIBoxType.guideLayer, 10));
            gdk_baseLayer<gdk_tipLayer>.Instance.setNode(instantiatePanel(UIBoxType.tipLayer, 11));
            gdk_baseLayer<gdk_waitingLayer>.Instance.setNode(instantiatePanel(UIBoxType.waitingLayer, 12));
            gdk_baseLayer<gdk_loadingLayer>.Instance.setNode(instantiatePanel(UIBoxType.loadingLayer, 13));
            gdk_baseLayer<gdk_systemPopLayer>.Instance.setNode(instantiatePanel(UIBoxType.systemPopLayer, 14));
            gdk_baseLayer<gdk_debugLayer>.Instance.setNode(instantiatePanel(UIBoxType.debugLayer, 15));
            gdk_baseLayer<gdk_logLayer>.Instance.setNode(instantiatePanel(UIBoxType.logLayer, 16));
        }
        // 创建面板实例
        private static GameObject instantiatePanel(string name, int index = 0)
        {
            // The plane is created under the "layer" root made in instantiateGUILayer, so that
            // must run before any panel is created.
            GameObject layer = gdk_utils.NewPlane(GUILayer.gameObject, name).gameObject;
            // Only z changes with the index: index 5 (panelLayer) gives (0, 0, -100).
            layer.GetComponent<RectTransform>().position = new Vector3(0, 0, -index * 20);
            return layer;
        }
        // 添加Info信息
        private static void addInfo()
        {
            // The info plane is created after the layer panels and is not handed to any
            // gdk_baseLayer.
            gdk_utils.NewPlane(GUILayer.gameObject, "gdk_info").gameObject.AddComponent<gdk_info>();
        }

        /// <summary>
        /// Each add/del pair forwards the item to the show or hide of one layer singleton, whose
        /// node was set in initLayerPanels.
        /// </summary>
        public static void addPanel(GameObject item)
        {
            gdk_baseLayer<gdk_panelLayer>.Instance.show(item);
        }
        public static void delPanel(GameObject item)
        {
            gdk_baseLayer<gdk_panelLayer>.Instance.hide(item);
        }

        public static void addSetting(GameObject item)
        {
            gdk_baseLayer<gdk_settingLayer>.Instance.show(item);
        }
        public static void delSetting(GameObject item)
        {
            gdk_baseLayer<gdk_settingLayer>.Instance.hide(item);
        }

        public static void addMessage(GameObject item)
        {
            gdk_baseLayer<gdk_messageLayer>.Instance.show(item);
        }
        public static void delMessage(GameObject item)
        {
            gdk_baseLayer<gdk_messageLayer>.Instance.hide(item);
        }

        public static void addAlert(GameObject item)
        {
            gdk_baseLayer<gdk_alertLayer>.Instance.show(item);
        }
        public static void delAlert(GameObject item)
        {
            gdk_baseLayer<gdk_alertLayer>.Instance.hide(item);
        }

        public static void addTip(GameObject item)
        {
            gdk_baseLayer<gdk_tipLayer>.Instance.show(item);
        }
        public static void delTip(GameObject item)
        {
            gdk_baseLayer<gdk_tipLayer>.Instance.hide(item);
        }

        /// <summary>
        /// Unlike the other pairs, this one passes text and a time to the log layer instead of a
        /// GameObject.
        /// </summary>
        public static void addLog(string str, float time)
        {
            gdk_baseLayer<gdk_logLayer>.Instance.log(str, time);
        }

        public static void addDebug(GameObject item)
        {
            gdk_baseLayer<gdk_debugLayer>.Instance.show(item);
        }
        public static void delDebug(GameObject item)
        {
            gdk_baseLayer<gdk_debugLayer>.Instance.hide(item);
        }

        public static void addSystemUI(GameObject item)
        {
            gdk_baseLayer<gdk_systemPopLayer>.Instance.show(item);
        }
        public static void delSystemUI(GameObject item)
        {
            gdk_baseLayer<gdk_systemPopLayer>.Instance.hide(item);
        }


        public static void addLoading(GameObject item)
        {
            gdk_baseLayer<gdk_loadingLayer>.Instance.show(item);
        }
        public static void delLoading(GameObject item)
        {
            gdk_baseLayer<gdk_loadingLayer>.Instance.hide(item);
        }

        public static void addGuide(GameObject item)
        {
            gdk_baseLayer<gdk_guideLayer>.Instance.show(item);
        }
        public static void delGuide(GameObject item)
        {
            gdk_baseLayer<gdk_guideLayer>.Instance.hide(item);
        }

    }
}
