/*
 * Loads tip prefabs by id with gdk_load and puts them on the tip layer through gdk_scene_manager.
 * hide removes a given node from that layer.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_tip_manager
    {
        public static object[] items;

        public static void hideAll(){
        }


        public static void show(string itemID){
            gdk_scene_manager.addTip(gdk_load.loadPrefab(itemID));
        }
        public static void show(string itemID,Action<GameObject> callback)
        {
            GameObject item = gdk_load.loadPrefab(itemID);
            gdk_scene_manager.addTip(item);
            // The callback receives the tip only after it has been added, so it can adjust an item
            // that is already on the layer.
            callback.Invoke(item);
        }
        public static void _show()
        {
        }

        //隐藏某面板
        public static void hide(GameObject node){

            gdk_scene_manager.delTip(node);
        }
        public static void _hide(){
        }
    }
}
