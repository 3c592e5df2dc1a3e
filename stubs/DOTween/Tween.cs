// Stand-in for DOTween's tween types (Tween, Tweener, TweenerCore), its enums, delegates and plugin option types.
// A tween moves linearly from its start value (read on its first frame) to its end value; easing is ignored.
using System;
using DG.Tweening.Core;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum Ease { Unset, InElastic }

    public enum LoopType { Restart, Incremental }

    public enum PathType { Linear }

    public enum PathMode { Full3D }

    public class Tween
    {
        internal object target;
        internal float duration;
        // Reads the start value and gives the setter for a progress p (1 = one loop; Incremental goes on past 1).
        internal Func<Action<float>> begin;
        internal int loops = 1;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal bool killed;
        Action<float> apply;
        float elapsed;

        // Advances the tween by dt seconds; false once it is over (completed, killed or its target destroyed).
        internal bool Tick(float dt)
        {
            if (killed || target is UnityEngine.Object o && o == null)
            {
                return false;
            }
            if (apply == null)
            {
                apply = begin();
            }
            elapsed += dt;
            float p = duration > 0 ? elapsed / duration : 1;
            if (loops >= 0 && p >= loops)
            {
                apply(loopType == LoopType.Incremental ? loops : 1);
                onComplete?.Invoke();
                return false;
            }
            apply(loopType == LoopType.Incremental ? p : p % 1);
            return true;
        }
    }

    public class Tweener : Tween
    {
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public class TweenerCore<T1, T2, TPlugOptions> : Tweener
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct NoOptions { }

    public struct FloatOptions { }

    public struct VectorOptions { }

    public struct PathOptions { }
}

namespace DG.Tweening.Plugins.Core.PathCore
{
    public class Path { }
}
