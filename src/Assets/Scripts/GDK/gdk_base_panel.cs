namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Base of panels opened by gdk_game_manager.showPanel. ShopPanel is also opened as an alert,
    /// so close() asks the layer that holds the panel to hide it (the setting layer puts it
    /// inside a mask).
    /// </summary>
    public class gdk_base_panel : gdk_base_UI
    {
        public void close()
        {
            if (transform.parent.name == UIBoxType.alertLayer)
            {
                gdk_scene_manager.delAlert(gameObject);
            }
            else if (transform.parent.name == "mask")
            {
                gdk_scene_manager.delSetting(gameObject);
            }
            else
            {
                gdk_scene_manager.delPanel(gameObject);
            }
        }
    }
}
