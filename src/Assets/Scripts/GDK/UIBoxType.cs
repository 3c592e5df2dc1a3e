/*
 * String names for the layer planes; each value spells its own field name, so code can find a
 * layer by comparing an object's name with one of them.
 */
namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Names of the layer objects gdk_scene_manager creates under the Canvas.
    /// </summary>
    public class UIBoxType
    {
        public static string floorLayer = "floorLayer";
        public static string menuLayer = "menuLayer";
        public static string panelLayer = "panelLayer";
        public static string popMenuLayer = "popMenuLayer";
        public static string settingLayer = "settingLayer";
        /// <summary>
        /// gdk_base_panel.close sends a panel whose parent has this name to delAlert; changing the
        /// value sends such a panel to delPanel instead.
        /// </summary>
        public static string alertLayer = "alertLayer";
        public static string messageLayer = "messageLayer";
        public static string guideLayer = "guideLayer";
        public static string tipLayer = "tipLayer";
        public static string waitingLayer = "waitingLayer";
        public static string loadingLayer = "loadingLayer";
        public static string systemPopLayer = "systemPopLayer";
        public static string debugLayer = "debugLayer";
        public static string logLayer = "logLayer";
    }
}
