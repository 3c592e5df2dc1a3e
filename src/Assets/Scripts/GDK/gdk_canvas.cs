using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Marker added to the "Canvas" object at every scene load.
    /// </summary>
    public class gdk_canvas : MonoBehaviour
    {
    }
}
