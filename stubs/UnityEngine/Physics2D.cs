// Stand-in for Unity's 2D physics, run by Engine.Step on fixed 0.02 s steps (more steps per frame when Time.timeScale is higher).
// Each Rigidbody2D moves by velocity (no gravity, rotation, friction or joints), in sub-steps of at most half its collider's size,
// against every other enabled collider of the world (CircleCollider2D / BoxCollider2D on world positions and scales, axis-aligned).
// A non-trigger body bounces elastically off a non-trigger collider (velocity reflected along the contact normal, pushed out of the
// overlap); trigger pairs only report. Messages go to both sides after the step: OnTriggerEnter2D/Stay2D/Exit2D(Collider2D) and
// OnCollisionEnter2D/Stay2D/Exit2D(Collision2D). Layers: two layer-9 objects (balls) ignore each other; layer 8 (aim dots) collides with nothing.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
    internal static class Physics2D
    {
        internal const float step = 0.02f;
        class Contact { public Collider2D a, b; public bool trigger; }
        static Dictionary<string, Contact> contacts = new Dictionary<string, Contact>();

        internal static void Reset() { contacts.Clear(); }

        internal static void Simulate()
        {
            List<Collider2D> all = new List<Collider2D>();
            foreach (GameObject root in Engine.roots.ToArray()) all.AddRange(root.GetComponentsInChildren<Collider2D>());
            all.RemoveAll(c => !c.enabled);
            Dictionary<string, Contact> now = new Dictionary<string, Contact>();
            foreach (Collider2D body in all)
            {
                Rigidbody2D rb = body.GetComponent<Rigidbody2D>();
                if (rb == null) continue;
                Vector2 move = rb.velocity * step;
                int n = Math.Max(1, (int)Math.Ceiling(move.magnitude / Math.Max(1f, Extent(body) / 2)));
                for (int i = 0; i < n; i++)
                {
                    rb.position = rb.position + move * (1f / n);
                    foreach (Collider2D other in all)
                    {
                        if (other.gameObject == body.gameObject || Ignored(body.gameObject.layer, other.gameObject.layer)) continue;
                        if (!Overlap(body, other, out Vector2 normal, out float depth)) continue;
                        bool trigger = body.isTrigger || other.isTrigger;
                        string key = Math.Min(body.id, other.id) + ":" + Math.Max(body.id, other.id) + ":" + trigger;
                        if (!now.ContainsKey(key)) now[key] = new Contact { a = body, b = other, trigger = trigger };
                        if (trigger) continue;
                        rb.position = rb.position + normal * depth;
                        float along = rb.velocity.x * normal.x + rb.velocity.y * normal.y;
                        if (along < 0) { rb.velocity = rb.velocity - normal * (2 * along); move = rb.velocity * step; }
                    }
                }
            }
            Dictionary<string, Contact> before = contacts;
            contacts = now;
            foreach (KeyValuePair<string, Contact> c in now) Report(c.Value, before.ContainsKey(c.Key) ? "Stay2D" : "Enter2D");
            foreach (KeyValuePair<string, Contact> c in before)
                if (!now.ContainsKey(c.Key) && c.Value.a && c.Value.b) Report(c.Value, "Exit2D");
        }

        static bool Ignored(int a, int b) { return a == 8 || b == 8 || a == 9 && b == 9; }

        static void Report(Contact c, string what)
        {
            Tell(c.a, c.b, c.trigger, what);
            Tell(c.b, c.a, c.trigger, what);
        }
        static void Tell(Collider2D to, Collider2D other, bool trigger, string what)
        {
            if (!to) return;
            object arg = trigger ? (object)other : new Collision2D { gameObject = other.gameObject };
            foreach (Component m in to.gameObject.components.ToArray())
                if (m is MonoBehaviour && !m.destroyed) Engine.Send(m, (trigger ? "OnTrigger" : "OnCollision") + what, arg);
        }

        // World shape: centre and either a radius (circle) or half extents (box).
        static Vector2 Centre(Collider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return (Vector2)c.transform.position + new Vector2(c.offset.x * s.x, c.offset.y * s.y);
        }
        static float Radius(CircleCollider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return c.radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y));
        }
        static Vector2 Half(BoxCollider2D c)
        {
            Vector3 s = c.transform.lossyScale;
            return new Vector2(Math.Abs(c.size.x * s.x) / 2, Math.Abs(c.size.y * s.y) / 2);
        }
        static float Extent(Collider2D c) { return c is CircleCollider2D circle ? 2 * Radius(circle) : Math.Min(Half((BoxCollider2D)c).x, Half((BoxCollider2D)c).y) * 2; }

        // Touching or overlapping; normal points from b to a, depth is how far a must move along it to separate.
        static bool Overlap(Collider2D a, Collider2D b, out Vector2 normal, out float depth)
        {
            Vector2 ca = Centre(a), cb = Centre(b);
            normal = Vector2.zero; depth = 0;
            if (a is CircleCollider2D ra && b is CircleCollider2D rb)
            {
                Vector2 d = ca - cb;
                float r = Radius(ra) + Radius(rb), dist = d.magnitude;
                if (dist > r + 0.01f) return false;
                normal = dist > 0 ? d * (1 / dist) : Vector2.left; depth = r - dist;
                return true;
            }
            if (a is BoxCollider2D && b is CircleCollider2D)
            {
                bool hit = Overlap(b, a, out normal, out depth);
                normal = normal * -1;
                return hit;
            }
            Vector2 hb = Half((BoxCollider2D)b), rel = ca - cb;
            if (a is CircleCollider2D circle)
            {
                float r = Radius(circle);
                Vector2 closest = new Vector2(Math.Clamp(rel.x, -hb.x, hb.x), Math.Clamp(rel.y, -hb.y, hb.y)), d = rel - closest;
                float dist = d.magnitude;
                if (dist > r + 0.01f) return false;
                if (dist > 0) { normal = d * (1 / dist); depth = r - dist; return true; }
                return Axis(rel, hb + new Vector2(r, r), out normal, out depth);
            }
            Vector2 ha = Half((BoxCollider2D)a);
            if (Math.Abs(rel.x) > ha.x + hb.x + 0.01f || Math.Abs(rel.y) > ha.y + hb.y + 0.01f) return false;
            return Axis(rel, ha + hb, out normal, out depth);
        }

        // Inside a box of half extents h around the origin: push out along the axis of least penetration.
        static bool Axis(Vector2 rel, Vector2 h, out Vector2 normal, out float depth)
        {
            float px = h.x - Math.Abs(rel.x), py = h.y - Math.Abs(rel.y);
            if (px < py) { normal = new Vector2(rel.x < 0 ? -1 : 1, 0); depth = px; }
            else { normal = new Vector2(0, rel.y < 0 ? -1 : 1); depth = py; }
            return true;
        }
    }
}
