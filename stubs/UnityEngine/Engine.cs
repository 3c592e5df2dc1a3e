// Stand-in for the Unity player loop: the host API (not part of Unity) and the frame loop of the stand-in world.
//
//   Engine.Init(string assetsPath, string prefsFile)  resets the world (objects destroyed with OnDestroy, as when the player quits; time 0, input cleared, asset cache
//       emptied) and sets Application.dataPath = assetsPath, streamingAssetsPath = assetsPath/StreamingAssets, the Resources root
//       assetsPath/Resources, scenes assetsPath/Scenes/<Name>.scene with the build list assetsPath/Scenes/build.txt, and the PlayerPrefs file.
//   Engine.Step(float dt = 1/60f)  one frame: pending scene load; fixed steps of 0.02 s (2D physics, then WaitForFixedUpdate);
//       Start for new behaviours, Update; coroutines (null, WaitForSeconds, WWW, nested); OnGUI; due destroys.
//       Time.deltaTime = dt * Time.timeScale.
//   Engine.Run(float seconds)  Step() for that many seconds of 1/60 frames.
//   Engine.MouseMove(Vector3 screenPos), MouseDown(), MouseUp()  the left button; GetMouseButtonDown/Up are true during the next frame only.
//   Engine.PressKey(KeyCode key)  a press: GetKeyDown is true during the next frame only, GetKeyUp during the frame after it.
//   Engine.PointerDown/PointerEnter/PointerUp(GameObject go)  move Input.mousePosition over the object (its world position + 360,640)
//       and call IPointerXHandler on that object's components.
//   Engine.Click(GameObject go)  invokes the object's Button.onClick when active, enabled and interactable; on a Toggle (no Button) it
//       flips isOn instead, except that an on Toggle of a ToggleGroup stays on.
//   Engine.Roots()  the live root objects.
// Exceptions thrown by Unity messages and coroutines are printed ("[exception] ...") and the frame goes on, as in Unity;
// host calls (Click, Pointer*) let them through.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace UnityStandIn
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static bool building;          // messages wait until a view or a clone is complete
        internal static string pendingScene;
        internal static List<string> buildList = new List<string>();
        internal static Scene activeScene;
        internal static string assetsPath;
        internal static int frame, fixedFrame;
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static float fixedTime;

        public static void Init(string assetsPath, string prefsFile)
        {
            foreach (GameObject root in roots.ToArray()) SendDestroy(root);
            foreach (GameObject root in roots) MarkDestroyed(root);
            roots.Clear(); assets.Clear(); destroyQueue.Clear(); coroutines.Clear();
            pendingScene = null; activeScene = default(Scene);
            Time.time = Time.deltaTime = fixedTime = 0; Time.timeScale = 1;
            Input.mouseHeld = Input.mouseDown = Input.mouseUp = false; Input.keys.Clear(); Input.keysUp.Clear(); Input.mousePosition = Vector3.zero;
            Engine.assetsPath = assetsPath;
            Application.dataPath = assetsPath;
            Application.streamingAssetsPath = Path.Combine(assetsPath, "StreamingAssets");
            PlayerPrefs.Open(prefsFile);
            string build = Path.Combine(assetsPath, "Scenes", "build.txt");
            buildList = File.Exists(build) ? File.ReadAllLines(build).Select(l => l.Trim()).Where(l => l != "").ToList() : new List<string>();
            Physics2D.Reset();
        }

        public static void Step(float dt = 1 / 60f)
        {
            frame++;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            if (pendingScene != null) LoadSceneNow();
            // Each fixed step runs only 2D physics and the coroutines waiting on
            // WaitForFixedUpdate; no FixedUpdate message is sent to behaviours, unlike Unity,
            // which calls FixedUpdate on each active behaviour every fixed step.
            for (fixedTime += Time.deltaTime; fixedTime >= Physics2D.step; fixedTime -= Physics2D.step)
            {
                fixedFrame++;
                Physics2D.Simulate();
                RunCoroutines(true);
            }
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour b in live)
                if (Runs(b) && !b.started) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in live)
                if (Runs(b) && b.started) Send(b, "Update");
            // No LateUpdate message is sent after Update, unlike Unity, which calls LateUpdate on
            // active behaviours each frame once Update and the coroutines have run.
            RunCoroutines(false);
            foreach (MonoBehaviour b in Behaviours()) if (Runs(b)) Send(b, "OnGUI");
            for (int i; (i = destroyQueue.FindIndex(d => d.Value <= Time.time)) >= 0;)
            {
                Object obj = destroyQueue[i].Key;
                destroyQueue.RemoveAt(i);
                DestroyNow(obj);
            }
            Input.mouseDown = Input.mouseUp = false;
            Input.keysUp.Clear(); Input.keysUp.UnionWith(Input.keys);
            Input.keys.Clear();
        }

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds * 60 - 0.001); n > 0; n--) Step();
        }

        public static void MouseMove(Vector3 screenPos) { Input.mousePosition = screenPos; }
        public static void MouseDown() { Input.mouseHeld = Input.mouseDown = true; }
        public static void MouseUp() { Input.mouseHeld = false; Input.mouseUp = true; }
        public static void PressKey(KeyCode key) { Input.keys.Add(key); }

        public static void PointerDown(GameObject go) { foreach (IPointerDownHandler h in go.GetComponents<IPointerDownHandler>()) h.OnPointerDown(Pointer(go)); }
        public static void PointerEnter(GameObject go) { foreach (IPointerEnterHandler h in go.GetComponents<IPointerEnterHandler>()) h.OnPointerEnter(Pointer(go)); }
        public static void PointerUp(GameObject go) { foreach (IPointerUpHandler h in go.GetComponents<IPointerUpHandler>()) h.OnPointerUp(Pointer(go)); }

        // The pointer is over the object: Input.mousePosition moves to its screen position.
        static PointerEventData Pointer(GameObject go)
        {
            Input.mousePosition = go.transform.position + new Vector3(Screen.width / 2, Screen.height / 2, 0);
            return new PointerEventData();
        }

        public static void Click(GameObject go)
        {
            Toggle t = go.GetComponent<Toggle>();
            if (t != null && go.GetComponent<Button>() == null)
            {
                if (go.activeInHierarchy && t.enabled && t.interactable) t.isOn = !t.isOn || t.group != null;
                return;
            }
            Button b = go.GetComponent<Button>();
            if (go.activeInHierarchy && b.enabled && b.interactable) b.onClick.Invoke();
        }

        public static GameObject[] Roots() { return roots.ToArray(); }

        // ---- messages ----

        static bool Runs(MonoBehaviour b) { return !b.destroyed && b.enabledFlag && b.gameObject.activeInHierarchy; }

        // Active, enabled behaviours of the world in hierarchy order.
        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root, list);
            return list;
        }
        static void Collect(GameObject go, List<MonoBehaviour> list)
        {
            if (!go.activeFlag) return;
            foreach (Component c in go.components) if (c is MonoBehaviour m && m.enabledFlag) list.Add(m);
            foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
        }

        // The message method declared on the type or any base (any visibility); the most derived one wins.
        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            string key = type.FullName + ":" + name + ":" + argCount;
            if (methods.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount);
            return methods[key] = found;
        }

        internal static void Send(Component c, string name, params object[] args)
        {
            // The parameter count must match the arguments exactly. Unity also calls collision and
            // trigger messages declared without their parameter, which this lookup does not find
            // when an argument is passed.
            MethodInfo m = FindMethod(c.GetType(), name, args.Length);
            if (m == null) return;
            try { m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, args, null); }
            catch (Exception e) { Console.WriteLine("[exception] " + c.GetType().Name + "." + name + ": " + e); }
        }

        // Awake once, then OnEnable, for a behaviour whose object is active in the world.
        static void Wake(MonoBehaviour m)
        {
            if (m.destroyed || !m.gameObject.activeInHierarchy) return;
            if (!m.awoken) { m.awoken = true; Send(m, "Awake"); }
            if (m.enabledFlag && !m.enableSent && !m.destroyed && m.gameObject.activeInHierarchy) { m.enableSent = true; Send(m, "OnEnable"); }
        }

        static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m) Wake(m);
            foreach (Transform child in go.transform.children.ToArray())
                if (child.gameObject.activeFlag && go.activeInHierarchy) Activate(child.gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour m) Disable(m);
            foreach (Transform child in go.transform.children.ToArray()) if (child.gameObject.activeFlag) Deactivate(child.gameObject);
        }

        // OnDisable, and the behaviour's coroutines stop (as when its object is deactivated).
        static void Disable(MonoBehaviour m)
        {
            foreach (Coroutine co in coroutines) if (co.owner == m) co.done = true;
            if (m.enableSent) { m.enableSent = false; Send(m, "OnDisable"); }
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            if (building || !go.inWorld) return;
            bool now = go.activeInHierarchy;
            if (now && !wasActive) Activate(go);
            else if (!now && wasActive) Deactivate(go);
        }

        internal static void ComponentAdded(Component c)
        {
            if (!building && c is MonoBehaviour m && c.gameObject.inWorld) Wake(m);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour m) || !b.gameObject.inWorld || !b.gameObject.activeInHierarchy) return;
            if (b.enabledFlag) Wake(m);
            else if (m.enableSent) { m.enableSent = false; Send(m, "OnDisable"); }
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.frame = frame; co.fixedFrame = fixedFrame;
            try
            {
                if (!co.routine.MoveNext()) { Finish(co); return; }
            }
            catch (Exception e)
            {
                Console.WriteLine("[exception] coroutine of " + co.owner.GetType().Name + ": " + e);
                Finish(co);
                return;
            }
            object y = co.routine.Current;
            if (y is IEnumerator nested) y = StartCoroutine(co.owner, nested);
            if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
            co.waitFor = y;
        }

        // A coroutine waiting on this one resumes at once.
        static void Finish(Coroutine co)
        {
            co.done = true;
            foreach (Coroutine parent in coroutines.ToArray()) if (parent.waitFor == co && !parent.done) Advance(parent);
        }

        static void RunCoroutines(bool fixedStep)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (!co.done && (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy)) co.done = true;
                if (co.done) { coroutines.Remove(co); continue; }
                bool ready;
                if (fixedStep) ready = co.waitFor is WaitForFixedUpdate && co.fixedFrame < fixedFrame;
                else if (co.frame == frame || co.waitFor is WaitForFixedUpdate) ready = false;
                else if (co.waitFor is WaitForSeconds) ready = Time.time >= co.resumeAt;
                else if (co.waitFor is Coroutine inner) ready = inner.done;
                else ready = true;   // null, WWW (always done) and anything else: next frame
                if (ready) Advance(co);
            }
        }

        // ---- destroy, clone ----

        internal static void DestroyLater(Object obj, float t)
        {
            if ((object)obj != null && !obj.destroyed) destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                SendDestroy(go);
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform does nothing here and reports nothing; Unity refuses it
                // too, but logs an error.
                if (c is Transform) return;
                c.gameObject.components.Remove(c);
                if (c is MonoBehaviour m && m.awoken) { Disable(m); Send(m, "OnDestroy"); }
                c.destroyed = true;
            }
            else obj.destroyed = true;
        }

        static void SendDestroy(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour m && m.awoken && !m.destroyed) { Disable(m); Send(m, "OnDestroy"); }
            foreach (Transform child in go.transform.children.ToArray()) SendDestroy(child.gameObject);
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
            foreach (Transform child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        // Instantiate: a deep copy of the object's hierarchy as a new root named "<name>(Clone)"; component fields as Unity serializes them
        // (engine components: all fields; game components: public or [SerializeField] fields of serializable types), references into the
        // copied tree remapped, arrays/lists copied, view-bound UnityEvent calls retargeted.
        internal static T Clone<T>(T original) where T : Object
        {
            GameObject src = original as GameObject ?? ((Component)(Object)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            GameObject copy = CloneTree(src, null, map);
            copy.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
                if (pair.Key is Component c && !(c is Transform)) CopyFields(c, (Component)pair.Value, map);
            building = was;
            roots.Add(copy);
            if (!building && copy.activeFlag) Activate(copy);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.name, false) { activeFlag = src.activeFlag, layer = src.layer, tag = src.tag };
            Transform s = src.transform;
            if (s is RectTransform sr)
            {
                RectTransform r = go.AddComponent<RectTransform>();
                r.sizeDelta = sr.sizeDelta; r.anchorMin = sr.anchorMin; r.anchorMax = sr.anchorMax;
            }
            Transform t = go.transform;
            t.localPosition = s.localPosition; t.localRotation = s.localRotation; t.localScale = s.localScale;
            if (parent != null) { t.parentT = parent; parent.children.Add(t); }
            map[src] = go; map[s] = t;
            foreach (Component c in src.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = go;
                if (c is Behaviour b) ((Behaviour)n).enabledFlag = b.enabledFlag;
                go.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in s.children) CloneTree(child.gameObject, t, map);
            return go;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (t.Assembly == typeof(Object).Assembly ? !f.IsInitOnly : Serialized(f))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField))) && SerializableType(f.FieldType);
        }

        static bool SerializableType(Type t)
        {
            // Multidimensional arrays, arrays of arrays and lists of lists pass this check, so
            // such fields are copied; Unity does not serialize these nested containers.
            if (t.IsArray) return SerializableType(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && SerializableType(t.GetGenericArguments()[0]);
            // Every value type counts here, including custom structs without [Serializable], which
            // Unity leaves out of serialization.
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || typeof(UnityEngine.Events.UnityEventBase).IsAssignableFrom(t)
                || t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out Object n) ? n : o;
            if (v is UnityEngine.Events.UnityEventBase e)
            {
                UnityEngine.Events.UnityEventBase copy = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(e.GetType(), true);
                foreach (KeyValuePair<Object, MethodInfo> call in e.persistent)
                    copy.persistent.Add(new KeyValuePair<Object, MethodInfo>((Object)CopyValue(call.Key, map), call.Value));
                return copy;
            }
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list && v.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(v.GetType());
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // An instance of a [Serializable] class (or any other reference value not handled
            // above) is returned as it is, so the clone shares that instance with the original;
            // Unity gives the clone its own copy of such serialized data.
            return v;
        }

        // ---- scenes, assets, camera ----

        static void LoadSceneNow()
        {
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject root in roots.ToArray()) if (!root.keep) DestroyNow(root);
            activeScene = new Scene { name = name, buildIndex = buildList.IndexOf(name) };
            bool was = building;
            building = true;
            List<GameObject> made = View.Build(Path.Combine(assetsPath, "Scenes", name + ".scene"), false);
            building = was;
            foreach (GameObject root in made) if (root.activeFlag && !root.destroyed) Activate(root);
        }

        // Resources.Load: <path>.prefab -> GameObject (a template outside the world), .json/.txt -> TextAsset, .png -> Sprite
        // (placeholder, name = file name, rect 100x100) or Texture2D, .wav -> AudioClip; missing -> null; cached per path and type.
        internal static Object LoadAsset(string path, Type type)
        {
            string key = path + "|" + type.Name;
            if (assets.TryGetValue(key, out Object cached)) return cached;
            string file = Path.Combine(assetsPath, "Resources", path);
            string name = Path.GetFileName(path);
            Object result = null;
            if (type.IsAssignableFrom(typeof(GameObject)) && File.Exists(file + ".prefab"))
            {
                bool was = building;
                building = true;
                result = View.Build(file + ".prefab", true)[0];
                building = was;
            }
            else if (type.IsAssignableFrom(typeof(TextAsset)) && (File.Exists(file + ".json") || File.Exists(file + ".txt")))
                result = new TextAsset { name = name, text = File.ReadAllText(File.Exists(file + ".json") ? file + ".json" : file + ".txt") };
            else if (type.IsAssignableFrom(typeof(Sprite)) && File.Exists(file + ".png"))
                result = new Sprite { name = name, rect = new Rect(0, 0, 100, 100) };
            else if (type.IsAssignableFrom(typeof(Texture2D)) && File.Exists(file + ".png"))
                result = new Texture2D { name = name };
            else if (type.IsAssignableFrom(typeof(AudioClip)) && File.Exists(file + ".wav"))
                result = new AudioClip { name = name };
            return assets[key] = result;
        }

        // The first Camera of the world, or null as in Unity.
        internal static Camera MainCamera()
        {
            // No tag is checked here. Unity's Camera.main only returns an enabled camera tagged
            // "MainCamera".
            foreach (GameObject root in roots.ToArray())
            {
                Camera c = root.GetComponentInChildren<Camera>();
                if (c != null) return c;
            }
            return null;
        }
    }
}
