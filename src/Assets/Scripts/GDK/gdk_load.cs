using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Prefab loading by Resources path.
    /// </summary>
    public class gdk_load
    {
        // Returns a new instance, or null when no prefab is at itemID.
        public static GameObject loadPrefab(string itemID)
        {
            GameObject prefab = Resources.Load<GameObject>(itemID);
            if (prefab == null)
            {
                return null;
            }
            return Object.Instantiate(prefab);
        }
    }
}
