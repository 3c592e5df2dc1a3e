// Stand-in for UnityEngine.Object: null-equality of destroyed objects, Destroy, Instantiate, DontDestroyOnLoad.
namespace UnityEngine
{
    public class Object
    {
        string objName;
        internal bool destroyed;

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objName; }
        internal virtual void SetName(string value) { objName = value; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
        public static bool operator ==(Object a, Object b) { return IsNull(a) ? IsNull(b) : (object)a == (object)b; }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object u ? this == u : o == null && IsNull(this); }
        public override int GetHashCode() { return base.GetHashCode(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        public static void Destroy(Object obj) { Destroy(obj, 0); }
        public static void Destroy(Object obj, float t) { UnityStandIn.Engine.DestroyLater(obj, t); }
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // Unity honours DontDestroyOnLoad only for root objects and warns otherwise; this stub
            // marks the root of whatever hierarchy the target is in.
            go.transform.root.gameObject.keep = true;
        }
        public static T Instantiate<T>(T original) where T : Object { return UnityStandIn.Engine.Clone(original); }
    }

    // Assets: only named placeholders.
    public class Sprite : Object
    {
        public Rect rect { get; internal set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { name = texture.name, rect = rect }; }
    }
    public class TextAsset : Object { public string text { get; internal set; } }
    public class AnimationClip : Object { }
    public class RuntimeAnimatorController : Object { public AnimationClip[] animationClips = new AnimationClip[0]; }
    public class Texture : Object
    {
        /// <summary>
        /// Fixed size for every texture, unlike Unity, which reports the real pixel dimensions.
        /// </summary>
        public virtual int width { get { return 100; } }
        public virtual int height { get { return 100; } }
    }
    public class Texture2D : Texture { }
    public class AudioClip : Object { }
    public class Font : Object
    {
        public static Font CreateDynamicFontFromOSFont(string fontname, int size) { return new Font { name = fontname }; }
    }
}
