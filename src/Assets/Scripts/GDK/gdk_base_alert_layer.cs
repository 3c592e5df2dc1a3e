namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Base of alerts opened by gdk_game_manager.showAlert; close() hides it on the alert layer.
    /// </summary>
    public class gdk_base_alert_layer : gdk_base_UI
    {
        public void close()
        {
            gdk_scene_manager.delAlert(gameObject);
        }
    }
}
