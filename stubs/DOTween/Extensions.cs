// Stand-in for DOTween's extension classes: ShortcutExtensions (transform tweens, DOKill),
// TweenSettingsExtensions and TweenExtensions.
using System.Linq;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public static class ShortcutExtensions
    {
        // Kills the tweens of target; complete is not supported (callers pass false).
        public static int DOKill(this Component target, bool complete = false)
        {
            Tween[] mine = DOTweenRunner.Tweens().Where(t => t.target == (object)target && !t.killed).ToArray();
            foreach (Tween t in mine)
            {
                t.killed = true;
            }
            return mine.Length;
        }

        /// <summary>
        /// resolution and gizmoColor are ignored here; DOTween uses resolution only for curved
        /// paths, and Linear is the only PathType offered here.
        /// </summary>
        public static TweenerCore<Vector3, Path, PathOptions> DOLocalPath(this Transform target, Vector3[] path, float duration,
            PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            return DOTween.Add(new TweenerCore<Vector3, Path, PathOptions>(), target, duration,
                DOTween.Lerp(() => F(target.localPosition), v => target.localPosition = V(v), path.Select(F).ToArray()));
        }

        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, float endValue, float duration)
        {
            return DOTween.Add(new TweenerCore<Vector3, Vector3, VectorOptions>(), target, duration,
                DOTween.Lerp(() => F(target.localScale), v => target.localScale = V(v), new float[] { endValue, endValue, endValue }));
        }

        // Shakes only last their duration: the position stays at its start value.
        public static Tweener DOShakePosition(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool snapping = false)
        {
            return DOTween.Add(new Tweener(), target, duration, () =>
            {
                Vector3 start = target.localPosition;
                return p => target.localPosition = start;
            });
        }

        /// <summary>
        /// The rotation holds its start value for the duration, and strength, vibrato and
        /// randomness are ignored; DOTween turns it randomly around that value.
        /// </summary>
        public static Tweener DOShakeRotation(this Transform target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90)
        {
            return DOTween.Add(new Tweener(), target, duration, () =>
            {
                Quaternion start = target.localRotation;
                return p => target.localRotation = start;
            });
        }

        static float[] F(Vector3 v)
        {
            return new float[] { v.x, v.y, v.z };
        }

        static Vector3 V(float[] v)
        {
            return new Vector3(v[0], v[1], v[2]);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }

        // Easing is ignored: every tween is linear.
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        // Completed tweens are always dropped; nothing can replay them, so keeping them changes nothing.
        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            return t;
        }
    }

    public static class TweenExtensions
    {
        // Tweens play from creation.
        public static T Play<T>(this T t) where T : Tween
        {
            return t;
        }
    }
}
