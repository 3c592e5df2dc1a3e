// Stand-in for DOTween's DOTween class (To) and its update loop: a hidden "[DOTween]" object ticks every tween each
// frame on scaled time.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int, int, NoOptions>(), null, duration,
                Lerp(() => new float[] { getter() }, v => setter((int)Math.Round(v[0])), new float[] { endValue }));
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(), null, duration,
                Lerp(() => new float[] { getter() }, v => setter(v[0]), new float[] { endValue }));
        }

        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
        {
            return Add(new TweenerCore<Vector2, Vector2, VectorOptions>(), null, duration,
                Lerp(() => { Vector2 start = getter(); return new float[] { start.x, start.y }; }, v => setter(new Vector2(v[0], v[1])), new float[] { endValue.x, endValue.y }));
        }

        internal static T Add<T>(T tween, object target, float duration, Func<Action<float>> begin) where T : Tween
        {
            tween.target = target;
            tween.duration = duration;
            tween.begin = begin;
            DOTweenRunner.Tweens().Add(tween);
            return tween;
        }

        // Values are float arrays (1 to 3 components). The run goes at constant speed from the start value through
        // the way points; each whole unit of progress past the first shifts it by (last - start) (Incremental loops).
        internal static Func<Action<float>> Lerp(Func<float[]> get, Action<float[]> set, params float[][] way)
        {
            return () =>
            {
                float[][] pts = new[] { get() }.Concat(way).ToArray();
                return p => set(At(pts, p));
            };
        }

        static float[] At(float[][] pts, float p)
        {
            int loop = (int)p;
            float[] lens = new float[pts.Length - 1];
            for (int i = 0; i < lens.Length; i++)
            {
                lens[i] = (float)Math.Sqrt(pts[i].Zip(pts[i + 1], (a, b) => (b - a) * (b - a)).Sum());
            }
            float d = (p - loop) * lens.Sum();
            int s = 0;
            while (s < lens.Length - 1 && d > lens[s])
            {
                d -= lens[s++];
            }
            float f = lens[s] > 0 ? d / lens[s] : 0;
            float[] first = pts[0], last = pts[pts.Length - 1], r = new float[first.Length];
            for (int c = 0; c < r.Length; c++)
            {
                r[c] = pts[s][c] + (pts[s + 1][c] - pts[s][c]) * f + (last[c] - first[c]) * loop;
            }
            return r;
        }
    }

    class DOTweenRunner : MonoBehaviour
    {
        static DOTweenRunner instance;
        readonly List<Tween> tweens = new List<Tween>();

        // The live tweens; the runner object is made on first use and again after the world was reset.
        internal static List<Tween> Tweens()
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenRunner>();
            }
            return instance.tweens;
        }

        void Update()
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (!tween.Tick(Time.deltaTime))
                {
                    tweens.Remove(tween);
                }
            }
        }
    }
}
