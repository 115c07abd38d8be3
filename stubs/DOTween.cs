// Stands in for DOTween (DG.Tweening): the tweens, sequences, delayed calls and shortcuts that the scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public enum Ease
    {
        Linear, InBack, OutBack, InOutBack, InCubic, OutCubic, InOutCubic, OutCirc, OutQuad, OutQuint
    }

    public enum LoopType { Restart, Yoyo }

    public enum PathType { Linear }

    public enum PathMode { Sidescroller2D }

    public enum RotateMode { Fast }

    /// <summary>
    /// A tween: waits its delay, takes its start values, then plays its loops; killed when it completes,
    /// when Kill is called, or silently when its target has been destroyed.
    /// </summary>
    public abstract class Tween
    {
        internal object target;
        internal float delay;
        internal float duration;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal Ease ease = Ease.OutQuad;
        internal bool unscaled;
        internal TweenCallback onComplete, onUpdate;
        internal TweenCallback<int> onWaypointChange;
        internal bool started, killed;
        double elapsed;

        // Time counts float frame steps: a hair of slack keeps 60 steps of 1/60 from missing a whole second.
        internal const double Epsilon = 1e-4;

        /// <summary>The time after the delay that the tween plays (one loop if it loops forever).</summary>
        internal virtual double Length
        {
            get { return duration * Math.Max(loops, 1); }
        }

        internal bool TargetGone
        {
            get
            {
                UnityEngine.Object o = target as UnityEngine.Object;
                return !ReferenceEquals(o, null) && o == null;
            }
        }

        internal virtual void Startup() { }

        /// <summary>Shows the tween at time t after its delay; done = at its very end.</summary>
        internal abstract void Render(double t, bool done);

        internal void Advance(float dt)
        {
            UpdateTo(elapsed + dt);
        }

        /// <summary>Moves the tween to the given time since it was created (its delay included).</summary>
        internal void UpdateTo(double total)
        {
            if (killed)
                return;
            if (TargetGone)
            {
                killed = true;
                return;
            }
            elapsed = total;
            if (elapsed < delay - Epsilon)
                return;
            double t = Math.Max(0.0, elapsed - delay);
            if (!started)
            {
                started = true;
                Startup();
            }
            bool done = loops >= 0 ? t >= Length - Epsilon : duration <= 0;
            Render(t, done);
            Call(onUpdate);
            if (done)
            {
                killed = true;
                Call(onComplete);
            }
        }

        internal virtual void KillNow()
        {
            killed = true;
        }

        internal static void Call(TweenCallback callback)
        {
            if (callback == null)
                return;
            // As DOTween's safe mode does, an error in a callback is logged and the tweens go on.
            try { callback(); }
            catch (Exception e) { Debug.LogError(e.ToString()); }
        }

        internal void CallWaypoint(int index)
        {
            if (onWaypointChange != null)
                Call(() => onWaypointChange(index));
        }
    }

    /// <summary>A tween of one value: start values taken by startup, then apply(eased position 0..1).</summary>
    public class Tweener : Tween
    {
        internal Action startup;
        internal Action<float> apply;

        internal Tweener(object target, float duration)
        {
            this.target = target;
            this.duration = Math.Max(0f, duration);
        }

        internal override void Startup()
        {
            if (startup != null)
                startup();
        }

        internal override void Render(double t, bool done)
        {
            float p;
            int loop;
            if (done || duration <= 0)
            {
                p = 1f;
                loop = loops < 0 ? 0 : Math.Max(loops, 1) - 1;
            }
            else
            {
                loop = (int)(t / duration);
                p = (float)((t - loop * (double)duration) / duration);
            }
            if (loopType == LoopType.Yoyo && loop % 2 == 1)
                p = 1f - p;
            if (apply != null)
                apply(Easing.Evaluate(ease, p));
        }
    }

    /// <summary>Tweens and callbacks placed on one timeline; the sequence plays once.</summary>
    public sealed class Sequence : Tween
    {
        internal readonly List<KeyValuePair<double, Tween>> items = new List<KeyValuePair<double, Tween>>();
        internal readonly List<KeyValuePair<double, TweenCallback>> callbacks = new List<KeyValuePair<double, TweenCallback>>();
        internal readonly List<bool> fired = new List<bool>();
        internal double lastInsert;

        internal Sequence()
        {
            ease = Ease.Linear;
        }

        /// <summary>
        /// A sequence's ease and loops are not played here: Render never reads ease, its length
        /// counts one pass, and loops of -1 end it on its first update because its duration stays
        /// 0. DOTween eases and repeats a sequence as it does a tween.
        /// </summary>
        internal override double Length
        {
            get
            {
                double length = 0;
                foreach (var item in items)
                    length = Math.Max(length, item.Key + item.Value.delay + item.Value.Length);
                foreach (var callback in callbacks)
                    length = Math.Max(length, callback.Key);
                return length;
            }
        }

        internal void Insert(double at, Tween tween)
        {
            DOTween.tweens.Remove(tween);
            lastInsert = at;
            items.Add(new KeyValuePair<double, Tween>(at, tween));
        }

        internal override void Render(double t, bool done)
        {
            if (done)
                t = Length;
            foreach (var item in items.ToArray())
                if (t >= item.Key - Epsilon)
                    item.Value.UpdateTo(t - item.Key);
            for (int i = 0; i < callbacks.Count; i++)
                if (!fired[i] && t >= callbacks[i].Key - Epsilon && !killed)
                {
                    fired[i] = true;
                    Call(callbacks[i].Value);
                }
        }

        internal override void KillNow()
        {
            killed = true;
            foreach (var item in items)
                item.Value.KillNow();
        }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static System.Random shakeRandom = new System.Random(1);

        internal static T Add<T>(T tween) where T : Tween
        {
            tweens.Add(tween);
            return tween;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        /// <summary>Kills the tweens whose target is the given object.</summary>
        public static int Kill(object targetOrId)
        {
            int count = 0;
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed || !ReferenceEquals(tween.target, targetOrId))
                    continue;
                tween.KillNow();
                count++;
            }
            return count;
        }

        /// <summary>Called by the engine stand-in once a frame.</summary>
        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            foreach (Tween tween in tweens.ToArray())
            {
                if (tween.killed)
                    continue;
                try
                {
                    tween.Advance(tween.unscaled ? unscaledDeltaTime : deltaTime);
                }
                catch (Exception e)
                {
                    tween.KillNow();
                    Debug.LogError(e.ToString());
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        /// <summary>Kills every tween (tests reset state with it).</summary>
        internal static void Clear()
        {
            foreach (Tween tween in tweens)
                tween.KillNow();
            tweens.Clear();
            shakeRandom = new System.Random(1);
        }

        /// <summary>A tween of one value between its start (taken at startup) and end.</summary>
        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration,
            Func<T, T, float, T> lerp, Func<T, T, T> fixEnd = null)
        {
            Tweener tween = new Tweener(target, duration);
            T from = default(T), to = end;
            tween.startup = () =>
            {
                from = get();
                to = fixEnd != null ? fixEnd(from, end) : end;
            };
            tween.apply = e => set(lerp(from, to, e));
            return Add(tween);
        }

        internal static Tweener To(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            return To(target, get, set, end, duration, (a, b, e) => a + (b - a) * e);
        }

        internal static Tweener To(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration,
            Func<Vector3, Vector3, Vector3> fixEnd = null)
        {
            return To(target, get, set, end, duration,
                (a, b, e) => a + (b - a) * e, fixEnd);
        }

        /// <summary>RotateMode.Fast: each Euler angle turns the short way round.</summary>
        internal static Vector3 ShortWay(Vector3 from, Vector3 to)
        {
            return new Vector3(from.x + DeltaAngle(from.x, to.x), from.y + DeltaAngle(from.y, to.y),
                from.z + DeltaAngle(from.z, to.z));
        }

        static float DeltaAngle(float a, float b)
        {
            float d = (b - a) % 360f;
            if (d > 180f) d -= 360f;
            if (d < -180f) d += 360f;
            return d;
        }

        /// <summary>A linear path from the position at startup (waypoint 0) through the given waypoints (1..n), at even speed.</summary>
        internal static Tweener Path(Transform transform, Vector3[] waypoints, float duration)
        {
            Tweener tween = new Tweener(transform, duration);
            List<Vector3> points = new List<Vector3>();
            List<float> distances = new List<float>();
            int current = -1;
            tween.startup = () =>
            {
                points.Clear();
                distances.Clear();
                points.Add(transform.position);
                distances.Add(0f);
                foreach (Vector3 wp in waypoints ?? new Vector3[0])
                {
                    distances.Add(distances[distances.Count - 1] + Vector3.Distance(points[points.Count - 1], wp));
                    points.Add(wp);
                }
            };
            tween.apply = e =>
            {
                float total = distances[distances.Count - 1];
                float d = total * e;
                int reached = 0;
                while (reached < points.Count - 1 && (e >= 1f || distances[reached + 1] <= d + 1e-5f))
                    reached++;
                Vector3 pos = points[reached];
                if (reached < points.Count - 1)
                {
                    float span = distances[reached + 1] - distances[reached];
                    float f = span > 0 ? (d - distances[reached]) / span : 0f;
                    pos = points[reached] + (points[reached + 1] - points[reached]) * f;
                }
                transform.position = pos;
                for (int i = current + 1; i <= reached; i++)
                {
                    current = i;
                    tween.CallWaypoint(i);
                }
            };
            return Add(tween);
        }

        /// <summary>Jolts along +strength, -strength, ... (turned up to randomness degrees), back at the start at the end.</summary>
        internal static Tweener Shake(object target, Func<Vector3> get, Action<Vector3> set, float duration,
            Vector3 strength, int vibrato, float randomness, bool fadeOut)
        {
            Tweener tween = new Tweener(target, duration);
            tween.ease = Ease.Linear;
            int shakes = Math.Max(2, (int)Math.Round(vibrato * duration));
            Vector3[] offsets = new Vector3[shakes + 2];
            Vector3 start = Vector3.zero;
            tween.startup = () =>
            {
                start = get();
                for (int i = 1; i <= shakes; i++)
                {
                    float size = (fadeOut ? 1f - (i - 1) / (float)shakes : 1f) * (i % 2 == 1 ? 1f : -1f);
                    double angle = (shakeRandom.NextDouble() * 2 - 1) * randomness * Math.PI / 180;
                    float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
                    Vector3 v = strength * size;
                    offsets[i] = new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
                }
            };
            tween.apply = e =>
            {
                float at = Mathf.Clamp01(e) * (shakes + 1);
                int i = Math.Min((int)at, shakes);
                set(start + offsets[i] + (offsets[i + 1] - offsets[i]) * (at - i));
            };
            return Add(tween);
        }
    }

    public static class DOVirtual
    {
        /// <summary>Calls back after delay seconds; on unscaled time unless ignoreTimeScale is false, as DOTween.</summary>
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
        {
            Tweener tween = new Tweener(null, 0f);
            tween.delay = delay;
            tween.unscaled = ignoreTimeScale;
            tween.ease = Ease.Linear;
            tween.onComplete = callback;
            return DOTween.Add(tween);
        }
    }

    static class Easing
    {
        const float Back = 1.70158f;

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.InBack: return t * t * ((Back + 1) * t - Back);
                case Ease.OutBack: { float u = t - 1; return u * u * ((Back + 1) * u + Back) + 1; }
                case Ease.InOutBack:
                {
                    float s = Back * 1.525f, u = t * 2;
                    if (u < 1) return 0.5f * u * u * ((s + 1) * u - s);
                    u -= 2;
                    return 0.5f * (u * u * ((s + 1) * u + s) + 2);
                }
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = 1 - t; return 1 - u * u * u; }
                case Ease.InOutCubic:
                {
                    if (t < 0.5f) return 4 * t * t * t;
                    float u = -2 * t + 2;
                    return 1 - u * u * u / 2;
                }
                case Ease.OutCirc: { float u = t - 1; return (float)Math.Sqrt(Math.Max(0f, 1 - u * u)); }
                case Ease.OutQuint: { float u = 1 - t; return 1 - u * u * u * u * u; }
                default: { float u = 1 - t; return 1 - u * u; } // OutQuad, DOTween's default
            }
        }
    }

    /// <summary>The chained settings and controls of a tween.</summary>
    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }

        public static T SetLoops<T>(this T t, int loops) where T : Tween
        {
            t.loops = loops < 0 ? -1 : Math.Max(loops, 1);
            return t;
        }

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loopType = loopType;
            return t.SetLoops(loops);
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }

        /// <summary>isIndependentUpdate = play on unscaled time, running while Time.timeScale is 0.</summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween { t.onUpdate = action; return t; }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween { t.onWaypointChange = action; return t; }

        /// <summary>Adds the tween at the same time as the last tween added (0 for the first).</summary>
        public static Sequence Join(this Sequence s, Tween t)
        {
            s.Insert(s.lastInsert, t);
            return s;
        }

        /// <summary>Adds a callback at the current end of the sequence.</summary>
        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            s.callbacks.Add(new KeyValuePair<double, TweenCallback>(s.Length, callback));
            s.fired.Add(false);
            return s;
        }

        public static void Kill(this Tween t)
        {
            if (t == null)
                return;
            t.KillNow();
        }
    }

    /// <summary>The shortcuts on the engine's objects; each tween's target is the object it is called on.</summary>
    public static class ShortcutExtensions
    {
        /// <summary>
        /// The complete argument is ignored, so tweens are only killed where they stand; DOTween
        /// with complete true first sends each tween to its end value and calls its OnComplete
        /// before killing it.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            return DOTween.Kill(target);
        }

        /// <summary>
        /// The snapping argument is ignored here, as in every shortcut below that takes one;
        /// DOTween rounds the tweened values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.position.x, x =>
            {
                Vector3 p = target.position;
                p.x = x;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.position.y, y =>
            {
                Vector3 p = target.position;
                p.y = y;
                target.position = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition.x, x =>
            {
                Vector3 p = target.localPosition;
                p.x = x;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.localPosition.y, y =>
            {
                Vector3 p = target.localPosition;
                p.y = y;
                target.localPosition = p;
            }, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration)
        {
            return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.localScale.x, x =>
            {
                Vector3 s = target.localScale;
                s.x = x;
                target.localScale = s;
            }, endValue, duration);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(target, () => target.eulerAngles, v => target.eulerAngles = v, endValue, duration,
                DOTween.ShortWay);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DOTween.To(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration,
                DOTween.ShortWay);
        }

        /// <summary>A linear path; OnWaypointChange gets 0 at the start, then i + 1 on reaching path[i].</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Sidescroller2D, int resolution = 10, Color? gizmoColor = null)
        {
            // The pathMode, resolution and gizmoColor arguments change nothing here, so the path
            // is always straight segments; DOTween uses them for orientation along the path, the
            // detail of curved paths and a path drawn in the editor.
            return DOTween.Path(target, path, duration);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false)
        {
            return DOTween.To(target, () => target.anchoredPosition, v => target.anchoredPosition = v,
                endValue, duration);
        }

        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOFade(this Image target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.color.a, a =>
            {
                Color c = target.color;
                c.a = a;
                target.color = c;
            }, endValue, duration);
        }

        public static Tweener DOOrthoSize(this Camera target, float endValue, float duration)
        {
            return DOTween.To(target, () => target.orthographicSize, v => target.orthographicSize = v, endValue, duration);
        }

        /// <summary>Shakes the camera's local position around where it was at startup, ending there.</summary>
        public static Tweener DOShakePosition(this Camera target, float duration, Vector3 strength, int vibrato = 10,
            float randomness = 90, bool fadeOut = true)
        {
            // The random turns come from one generator seeded with 1, which Clear seeds again, so
            // the same shakes repeat from run to run; DOTween draws them from Unity's random
            // values, which differ each run.
            return DOTween.Shake(target, () => target.transform.localPosition, v => target.transform.localPosition = v,
                duration, strength, vibrato, randomness, fadeOut);
        }
    }
}
