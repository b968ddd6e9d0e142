// Stand-in for DOTween (outside code, not available here): only the members the game calls.
// Tweens play at once, run on the engine stand-in's frames (game time), ease out (DOTween's default
// OutQuad), call OnComplete at the end and are then killed; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum RotateMode { Fast, FastBeyond360, WorldAxisAdd, LocalAxisAdd }

    public abstract class Tween
    {
        internal Component target;
        internal float duration;
        internal float elapsed;
        internal bool started;
        internal bool killed;
        internal TweenCallback onComplete;

        internal abstract void Startup();
        internal abstract void Apply(float eased);

        /// <summary>Advances by dt seconds; true when the end is reached.</summary>
        internal bool Step(float dt)
        {
            if (!started) { started = true; Startup(); }
            elapsed += dt;
            float t = duration > 0f ? Math.Min(elapsed / duration, 1f) : 1f;
            Apply(1f - (1f - t) * (1f - t));
            return t >= 1f;
        }

        internal void Kill(bool complete)
        {
            if (killed) return;
            killed = true;
            if (!complete || target == null) return;
            Step(duration - elapsed);
            if (onComplete != null) onComplete();
        }
    }

    public class Tweener : Tween
    {
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Func<Vector3, Vector3, Vector3> endFor;
        Vector3 startValue;
        Vector3 endValue;

        internal Tweener(Component target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration, Func<Vector3, Vector3, Vector3> endFor)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            this.endFor = endFor;
            TweenHost.Add(this);
        }

        internal override void Startup()
        {
            startValue = getter();
            if (endFor != null) endValue = endFor(startValue, endValue);
        }

        internal override void Apply(float eased)
        {
            setter(startValue + (endValue - startValue) * eased);
        }

        /// <summary>From the given value back to the current one; the target jumps to the given value now.</summary>
        internal void SetFrom()
        {
            Vector3 current = getter();
            startValue = endValue;
            endValue = current;
            started = true;
            setter(startValue);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T From<T>(this T t) where T : Tweener
        {
            t.SetFrom();
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration, null);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, null);
        }

        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration, null);
        }

        /// <summary>Turns to the given euler angles the short way round.</summary>
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            // The mode argument is ignored here, so every rotation takes the shortest way on each
            // euler axis. DOTween honours it: FastBeyond360 can turn past 360 degrees, and
            // WorldAxisAdd and LocalAxisAdd add the given angles to the current rotation.
            return new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration, Shortest);
        }

        /// <summary>Turns the forward axis toward a world point.</summary>
        public static Tweener DOLookAt(this Transform target, Vector3 towards, float duration)
        {
            // This stub takes no axis-constraint or up-vector arguments, unlike DOTween's
            // DOLookAt. Its end angles always have zero roll about the forward axis.
            return new Tweener(target, () => target.eulerAngles, v => target.eulerAngles = v, towards, duration, (from, point) =>
            {
                Vector3 d = point - target.position;
                float len = Vector3.Distance(point, target.position);
                if (len < 1e-6f) return from;
                Vector3 look = new Vector3((float)(-Math.Asin(d.y / len) * 180.0 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180.0 / Math.PI), 0f);
                return Shortest(from, look);
            });
        }

        static Vector3 Shortest(Vector3 from, Vector3 to)
        {
            return new Vector3(from.x + Delta(from.x, to.x), from.y + Delta(from.y, to.y), from.z + Delta(from.z, to.z));
        }

        static float Delta(float a, float b)
        {
            float d = ((b - a) % 360f + 540f) % 360f - 180f;
            return d;
        }

        /// <summary>Kills the tweens of this target (completing them first if asked); returns how many.</summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return TweenHost.Kill(target, complete);
        }
    }

    /// <summary>The hidden object that steps every live tween once a frame.</summary>
    internal sealed class TweenHost : MonoBehaviour
    {
        static readonly List<Tween> tweens = new List<Tween>();
        static TweenHost instance;

        internal static void Add(Tween t)
        {
            if (instance == null)
            {
                GameObject go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<TweenHost>();
            }
            tweens.Add(t);
        }

        internal static int Kill(Component target, bool complete)
        {
            int n = 0;
            foreach (Tween t in tweens.ToArray())
                if (!t.killed && ReferenceEquals(t.target, target)) { t.Kill(complete); n++; }
            return n;
        }

        void Update()
        {
            foreach (Tween t in tweens.ToArray())
            {
                if (t.killed) continue;
                if (t.target == null) { t.killed = true; continue; }
                if (!t.Step(Time.deltaTime)) continue;
                t.killed = true;
                if (t.onComplete != null) t.onComplete();
            }
            tweens.RemoveAll(t => t.killed);
        }
    }
}
