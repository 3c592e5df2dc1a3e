/*
 * Opens setting prefabs by id: gdk_load.loadPrefab builds the object and gdk_scene_manager puts it
 * on the settings layer. hide passes a given node back to that layer.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_setting_manager
    {
        public static object[] items;

        public static void hideAll(){
        }


        public static void show(string itemID){
            gdk_scene_manager.addSetting(gdk_load.loadPrefab(itemID));
        }
        public static void show(string itemID, Action<GameObject> callback)
        {
            GameObject item = gdk_load.loadPrefab(itemID);
            gdk_scene_manager.addSetting(item);
            // The callback gets the item after it has been added to the layer, so the show
            // animation has already started.
            callback.Invoke(item);
        }
        public static void _show()
        {
        }

        //隐藏某面板
        public static void hide(GameObject node){

            gdk_scene_manager.delSetting(node);
        }
        public static void _hide(){
        }
    }
}
