namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Base of list cells, guide layers and shop items; same lifecycle as gdk_base_UI.
    /// </summary>
    public class gdk_base_layer : gdk_base_UI
    {
    }
}
