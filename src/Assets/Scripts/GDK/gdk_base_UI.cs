using UnityEngine;

namespace Assets.Scripts.GDK
{
    /// <summary>
    /// Base of the game's UI components. Subclasses never declare Awake/Start/Update/OnDestroy: Awake becomes
    /// OnLoad then OnLoadEnd, Start becomes OnStart, Update becomes OnUpdate and OnDestroy becomes
    /// UnLoad, so listeners added in OnLoad are removed in UnLoad.
    /// </summary>
    public class gdk_base_UI : MonoBehaviour
    {
        private void Awake()
        {
            OnLoad();
            OnLoadEnd();
        }
        private void Start()
        {
            OnStart();
        }
        private void Update()
        {
            OnUpdate();
        }
        private void OnDestroy()
        {
            UnLoad();
        }

        public virtual void OnLoad()
        {
        }
        public virtual void OnLoadEnd()
        {
        }
        public virtual void OnStart()
        {
        }
        public virtual void OnUpdate()
        {
        }
        public virtual void UnLoad()
        {
        }
    }
}
