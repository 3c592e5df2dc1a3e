using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Scene root. It reports to gdk_scene_manager in Awake, which builds the layers under "Canvas",
    /// so subclasses can open panels from OnStart.
    /// </summary>
    public class gdk_base_scene : MonoBehaviour
    {
        private void Awake()
        {
            gdk_scene_manager.loadEndScene(base.gameObject);
        }
        private void Start()
        {
            OnStart();
        }

        public virtual void OnStart()
        {
        }
    }
}
