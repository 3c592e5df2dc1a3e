/*
 * Opens system UI prefabs by id on the system popup layer through gdk_scene_manager, and hides a
 * given node from that layer.
 */
using UnityEngine;

namespace Assets.Scripts.GDK
{
    public class gdk_systemUI_manager
    {
        public static object[] items;

        public static void hideAll(){
        }


        public static void show(string itemID){
            gdk_scene_manager.addSystemUI(gdk_load.loadPrefab(itemID));
        }
        public static void _show()
        {
        }

        //隐藏某面板
        public static void hide(GameObject node){

            gdk_scene_manager.delSystemUI(node);
        }
        public static void _hide(){
        }
    }
}
