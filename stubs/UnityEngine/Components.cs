// Stand-in for UnityEngine components other than the tree: Animator, Camera, CanvasGroup, ParticleSystem, AudioSource,
// and the 2D physics components (moved and collided by Physics2D.cs).
using System;

namespace UnityEngine
{
    public struct AnimatorStateInfo
    {
        internal string state;
        public float normalizedTime { get; internal set; }
        public bool IsName(string name) { return state == name; }
    }

    // Play(name) starts a state whose normalizedTime grows by 2 per second of scaled time (a 0.5 s clip). defaultState stands in
    // for the controller's default state (set by a view): until a Play it starts when first looked at, as Unity starts it on enable.
    public class Animator : Behaviour
    {
        string state, defaultState = null;
        float startTime;
        public RuntimeAnimatorController runtimeAnimatorController { get; set; } = new RuntimeAnimatorController();
        public void Play(string stateName, int layer, float normalizedTime)
        {
            state = stateName;
            startTime = Time.time - normalizedTime * 0.5f;
        }
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            if (state == null && defaultState != null) Play(defaultState, 0, 0);
            return new AnimatorStateInfo { state = state, normalizedTime = (Time.time - startTime) / 0.5f };
        }
    }

    // Screen pixels (720x1280) map to world canvas pixels centred on 0.
    public class Camera : Behaviour
    {
        public static Camera main { get { return UnityStandIn.Engine.MainCamera(); } }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return new Vector3(p.x - Screen.width / 2, p.y - Screen.height / 2, p.z); }
        public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
    }

    public class CanvasGroup : Behaviour { public float alpha { get; set; } = 1; }

    public class ParticleSystem : Component { public void Play() { } }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[audio] " + clip.name); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity { get; set; }
        public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
        // Force mode Force with mass 1, applied over one fixed step.
        public void AddForce(Vector2 force) { velocity = velocity + force * UnityStandIn.Physics2D.step; }
    }

    public class Collider2D : Behaviour
    {
        static int count;
        internal readonly int id = ++count;
        public bool isTrigger { get; set; }
        public Vector2 offset { get; set; }
    }
    public class CircleCollider2D : Collider2D { public float radius { get; set; } = 0.5f; }
    public class BoxCollider2D : Collider2D { public Vector2 size { get; set; } = Vector2.one; }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
