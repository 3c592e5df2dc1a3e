// Stand-in for UnityEngine.Transform and RectTransform: the object tree and positions.
// World position = parent's world position + local position scaled by the parents' scales (rotation is stored, not applied to positions).
// RectTransform has a centre pivot; anchoredPosition is the local x,y; rect grows with the parent only when anchors are stretched.
using System.Collections.Generic;
using UnityStandIn;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentT;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent { get { return parentT; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }
        public Transform root { get { return parentT == null ? this : parentT.root; } }

        public Vector3 lossyScale
        {
            get
            {
                Vector3 p = parentT == null ? Vector3.one : parentT.lossyScale;
                return new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z);
            }
        }
        public Vector3 position
        {
            get
            {
                if (parentT == null) return localPosition;
                Vector3 s = parentT.lossyScale;
                return parentT.position + new Vector3(localPosition.x * s.x, localPosition.y * s.y, localPosition.z * s.z);
            }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 s = parentT.lossyScale, d = value - parentT.position;
                localPosition = new Vector3(d.x / NonZero(s.x), d.y / NonZero(s.y), d.z / NonZero(s.z));
            }
        }
        static float NonZero(float f) { return f == 0 ? 1 : f; }
        /// <summary>
        /// Undoes only the offset and the scales here, while Unity's InverseTransformPoint also
        /// undoes rotation.
        /// </summary>
        public Vector3 InverseTransformPoint(Vector3 p) { Vector3 s = lossyScale, d = p - position; return new Vector3(d.x / NonZero(s.x), d.y / NonZero(s.y), d.z / NonZero(s.z)); }
        public Quaternion rotation { get { return parentT == null ? localRotation : parentT.rotation * localRotation; } }
        public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
        public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }

        public void SetParent(Transform p) { SetParent(p, true); }
        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (p == parentT) return;
            Vector3 world = position;
            bool was = gameObject.activeInHierarchy;
            if (parentT != null) parentT.children.Remove(this);
            else Engine.roots.Remove(gameObject);
            parentT = p;
            if (p != null) p.children.Add(this);
            else if (!gameObject.template) Engine.roots.Add(gameObject);
            if (worldPositionStays) position = world;
            Engine.HierarchyChanged(gameObject, was);
        }

        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }
        public Transform FindChild(string n) { return Find(n); }

        // Puts `to` in this transform's place (AddComponent<RectTransform>).
        internal void CopyTo(Transform to)
        {
            to.gameObject = gameObject;
            to.localPosition = localPosition; to.localRotation = localRotation; to.localScale = localScale;
            to.parentT = parentT;
            if (parentT != null) parentT.children[parentT.children.IndexOf(this)] = to;
            to.children.AddRange(children);
            foreach (Transform c in children) c.parentT = to;
            gameObject.components[0] = to;
            destroyed = true;
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Edge { Left, Right, Top, Bottom }
        public Vector2 sizeDelta { get; set; }
        public Vector2 anchorMin { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchorMax { get; set; } = new Vector2(0.5f, 0.5f);
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Rect rect
        {
            get
            {
                Vector2 ps = parentT is RectTransform p ? p.rect.size : Vector2.zero;
                float w = sizeDelta.x + (anchorMax.x - anchorMin.x) * ps.x, h = sizeDelta.y + (anchorMax.y - anchorMin.y) * ps.y;
                return new Rect(-w / 2, -h / 2, w, h);
            }
        }
        public void SetInsetAndSizeFromParentEdge(Edge edge, float inset, float size)
        {
            Vector2 ps = parentT is RectTransform p ? p.rect.size : Vector2.zero;
            Vector3 lp = localPosition;
            if (edge == Edge.Left || edge == Edge.Right)
            {
                float a = edge == Edge.Left ? 0 : 1;
                anchorMin = new Vector2(a, anchorMin.y); anchorMax = new Vector2(a, anchorMax.y);
                sizeDelta = new Vector2(size, sizeDelta.y);
                lp.x = (edge == Edge.Left ? -1 : 1) * (ps.x / 2 - inset - size / 2);
            }
            else
            {
                float a = edge == Edge.Bottom ? 0 : 1;
                anchorMin = new Vector2(anchorMin.x, a); anchorMax = new Vector2(anchorMax.x, a);
                sizeDelta = new Vector2(sizeDelta.x, size);
                lp.y = (edge == Edge.Bottom ? -1 : 1) * (ps.y / 2 - inset - size / 2);
            }
            localPosition = lp;
        }
    }
}
