using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Marker on the "gdk_info" plane created after the layers.
    /// </summary>
    public class gdk_info : MonoBehaviour
    {
    }
}
