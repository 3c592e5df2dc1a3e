/*
 * Each class passes itself as T to gdk_baseLayer, so each gets its own static Instance and node;
 * none overrides isMask, so show parents items straight onto the layer plane and hide destroys the
 * item itself.
 */
namespace Assets.Scripts.GDK
{
    /// <summary>
    /// The layers gdk_scene_manager builds that add nothing to gdk_baseLayer.
    /// </summary>
    public class gdk_floorLayer : gdk_baseLayer<gdk_floorLayer>
    {
    }
    public class gdk_menuLayer : gdk_baseLayer<gdk_menuLayer>
    {
    }
    public class gdk_panelLayer : gdk_baseLayer<gdk_panelLayer>
    {
    }
    public class gdk_popMenuLayer : gdk_baseLayer<gdk_popMenuLayer>
    {
    }
    public class gdk_alertLayer : gdk_baseLayer<gdk_alertLayer>
    {
    }
    public class gdk_messageLayer : gdk_baseLayer<gdk_messageLayer>
    {
    }
    public class gdk_guideLayer : gdk_baseLayer<gdk_guideLayer>
    {
    }
    public class gdk_loadingLayer : gdk_baseLayer<gdk_loadingLayer>
    {
    }
    public class gdk_debugLayer : gdk_baseLayer<gdk_debugLayer>
    {
    }
}
