using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Top layer for on-screen log lines.
    /// </summary>
    public class gdk_logLayer : gdk_baseLayer<gdk_logLayer>
    {
        // The text is destroyed after time seconds.
        public void log(string str, float time)
        {
            Text text = gdk_utils.NewText();
            text.text = str;
            show(text.gameObject);
            Object.Destroy(text.gameObject, time);
        }
    }
}
