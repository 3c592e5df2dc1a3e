using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// One instance per layer type. setNode is called at every scene load with that layer's plane
    /// under the Canvas; show parents an item there and hide destroys it.
    /// </summary>
    public class gdk_baseLayer<T> where T : gdk_baseLayer<T>, new()
    {
        private static T _instance;
        public static T Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new T();
                }
                return _instance;
            }
        }

        private RectTransform node;

        public void setNode(GameObject layerRoot)
        {
            node = layerRoot.GetComponent<RectTransform>();
        }

        public virtual bool isMask()
        {
            return false;
        }

        /// <summary>
        /// On a masked layer the item goes inside a dimmed full-layer plane, which hide removes
        /// with it.
        /// </summary>
        public virtual void show(GameObject item)
        {
            Transform parent = node;
            if (isMask())
            {
                RectTransform mask = gdk_utils.NewPlane(node.gameObject, "mask");
                mask.gameObject.AddComponent<Image>().color = new Color(0, 0, 0, 0.5f);
                parent = mask;
            }
            item.transform.SetParent(parent, false);
        }

        public virtual void hide(GameObject item)
        {
            Object.Destroy(isMask() ? item.transform.parent.gameObject : item);
        }
    }
}
