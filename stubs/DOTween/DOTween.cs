// Stand-in for the DOTween animation library (DG.Tweening): tweens, sequences, eases, loops, ids
// and the shortcut extensions the game calls, updated once a frame by the engine stand-in.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart, Yoyo }
    public enum RotateMode { Fast, FastBeyond360 }
    public enum Ease { OutQuad, Linear, OutBounce, OutElastic }
    public enum LogBehaviour { Default, Verbose, ErrorsOnly }

    public abstract class Tween
    {
        internal float delay, duration, elapsed;
        internal int loops = 1;
        internal LoopType loopType;
        internal object id, target;
        internal bool autoKill = true, started, killed;
        internal Ease ease;
        internal TweenCallback onStart, onComplete;

        internal abstract void Begin();
        internal abstract void Apply(float progress);

        static float Eased(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear: return t;
                case Ease.OutElastic:
                    return t <= 0 || t >= 1 ? t : (float)(Math.Pow(2, -10 * t) * Math.Sin((t * 10 - 0.75) * (2 * Math.PI / 3)) + 1);
                case Ease.OutBounce:
                    if (t < 1 / 2.75f) return 7.5625f * t * t;
                    if (t < 2 / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
                    if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
                    t -= 2.625f / 2.75f; return 7.5625f * t * t + 0.984375f;
                default: return t * (2 - t);
            }
        }

        internal virtual float Length { get { return duration; } }

        // Moves the tween to the given time since its delay ended; true once it has ended.
        internal bool Goto(float t)
        {
            if (!started)
            {
                started = true;
                Begin();
                if (onStart != null) onStart();
            }
            float length = Length;
            bool done = loops >= 0 && t >= length * loops;
            int loop = length <= 0 ? Math.Max(loops - 1, 0) : (int)Math.Min(Math.Floor(t / length), done ? loops - 1 : int.MaxValue);
            float local = done || length <= 0 ? 1 : (t - loop * length) / length;
            bool back = loopType == LoopType.Yoyo && loop % 2 == 1;
            Apply(Eased(ease, back ? 1 - local : local));
            return done || (loops < 0 && length <= 0);
        }

        internal void Update(float dt)
        {
            elapsed += dt;
            if (elapsed < delay) return;
            if (Goto(elapsed - delay)) Complete();
        }

        internal void Complete()
        {
            // With autoKill off, an ended tween stays in the list, and Update calls Complete again
            // on every later frame, so onComplete runs each frame; DOTween calls it once and
            // leaves the finished tween paused.
            if (autoKill) killed = true;
            if (onComplete != null) onComplete();
        }

        internal void Rewind()
        {
            if (started) Apply(0);
            elapsed = 0;
            killed = false;
            if (!DOTween.tweens.Contains(this)) DOTween.tweens.Add(this);
        }
    }

    public class Tweener : Tween
    {
        readonly Action begin;
        readonly Action<float> apply;
        internal Tweener(Action begin, Action<float> apply) { this.begin = begin; this.apply = apply; }
        internal override void Begin() { begin(); }
        internal override void Apply(float progress) { apply(progress); }

        internal static Tweener Float(object target, Func<float> get, Action<float> set, float end, float duration)
        {
            float start = 0;
            return DOTween.Add(new Tweener(() => start = get(), p => set(start + (end - start) * p)), target, duration);
        }

        internal static Tweener Vector(object target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            Vector3 start = Vector3.zero;
            return DOTween.Add(new Tweener(() => start = get(), p => set(Vector3.Lerp(start, end, p))), target, duration);
        }
    }

    public class Sequence : Tween
    {
        readonly List<Tween> parts = new List<Tween>();
        internal Sequence() { ease = Ease.Linear; }
        internal override float Length { get { return parts.Sum(p => p.delay + p.duration * Math.Max(p.loops, 1)); } }
        internal override void Begin() { }
        float last;

        // A step back in time (a restarted loop or a rewind) first puts every part back to its start.
        internal override void Apply(float progress)
        {
            float t = progress * Length, at = 0;
            if (progress < last)
                for (int i = parts.Count - 1; i >= 0; i--) if (parts[i].started) parts[i].Apply(0);
            last = progress;
            foreach (Tween p in parts)
            {
                float span = p.delay + p.duration * Math.Max(p.loops, 1);
                if (t >= at + p.delay) p.Goto(Math.Min(t - at - p.delay, span - p.delay));
                at += span;
            }
        }
        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            parts.Add(t);
            return this;
        }
        public Sequence Play() { return this; }
    }

    public static class DOTween
    {
        internal static readonly List<Tween> tweens = new List<Tween>();
        static bool safeMode = true;

        internal static T Add<T>(T t, object target, float duration) where T : Tween
        {
            t.target = target;
            t.duration = duration;
            tweens.Add(t);
            return t;
        }

        public static void Update(float dt)
        {
            foreach (Tween t in tweens.ToList())
            {
                UnityEngine.Object target = t.target as UnityEngine.Object;
                if (!ReferenceEquals(target, null) && !target) t.killed = true;
                if (t.killed) continue;
                if (!safeMode) { t.Update(dt); continue; }
                try { t.Update(dt); }
                catch (Exception e)
                {
                    t.killed = true;
                    Console.WriteLine("DOTween safe mode: tween killed after " + e.GetType().Name + ": " + e.Message);
                }
            }
            tweens.RemoveAll(t => t.killed);
        }

        /// <summary>
        /// recycleAllByDefault and logBehaviour are ignored; only the safe-mode flag is kept.
        /// </summary>
        public static void Init(bool? recycleAllByDefault = null, bool? useSafeMode = null, LogBehaviour? logBehaviour = null)
        {
            if (useSafeMode.HasValue) safeMode = useSafeMode.Value;
        }
        public static void SetTweensCapacity(int tweenersCapacity, int sequencesCapacity) { }
        public static void ClearCachedTweens() { }

        public static Tweener ToAlpha(Func<Color> getter, Action<Color> setter, float endValue, float duration)
        {
            return Tweener.Float(null, () => getter().a, a => { Color c = getter(); c.a = a; setter(c); }, endValue, duration);
        }

        public static Tweener To(Func<float> getter, Action<float> setter, float endValue, float duration)
        {
            return Tweener.Float(null, getter, setter, endValue, duration);
        }

        public static Sequence Sequence() { return Add(new Sequence(), null, 0); }

        static IEnumerable<Tween> Live(object id) { return tweens.Where(t => !t.killed && Equals(t.id, id)).ToList(); }

        public static bool IsTweening(object id) { return Live(id).Any(); }

        public static int Kill(object id, bool complete = false)
        {
            int n = 0;
            foreach (Tween t in Live(id))
            {
                if (complete) { t.Apply(1); if (t.onComplete != null) t.onComplete(); }
                t.killed = true;
                n++;
            }
            return n;
        }

        /// <summary>
        /// includeDelay is ignored. Rewind sets elapsed to zero, so the delay always runs again,
        /// while DOTween skips it when the argument is false.
        /// </summary>
        public static int Restart(object id, bool includeDelay = true)
        {
            int n = 0;
            foreach (Tween t in Live(id)) { t.Rewind(); n++; }
            return n;
        }

        internal static int KillTarget(object target)
        {
            int n = 0;
            foreach (Tween t in tweens.Where(t => !t.killed && ReferenceEquals(t.target, target))) { t.killed = true; n++; }
            return n;
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetDelay<T>(this T t, float delay) where T : Tween { t.delay = delay; return t; }
        public static T SetLoops<T>(this T t, int loops) where T : Tween { t.loops = loops; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween { t.loops = loops; t.loopType = loopType; return t; }
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetAutoKill<T>(this T t, bool autoKill) where T : Tween { t.autoKill = autoKill; return t; }
        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween { t.onStart = action; return t; }
        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween { t.onComplete = action; return t; }
    }

    public static class ShortcutExtensions
    {
        static Vector3 With(Vector3 v, int axis, float value)
        {
            if (axis == 0) v.x = value; else if (axis == 1) v.y = value; else v.z = value;
            return v;
        }

        /// <summary>
        /// snapping is ignored here and in the other move shortcuts; DOTween rounds the tweened
        /// values to whole numbers when it is true.
        /// </summary>
        public static Tweener DOLocalMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Float(t, () => t.localPosition.x, x => t.localPosition = With(t.localPosition, 0, x), endValue, duration);
        }
        public static Tweener DOLocalMoveY(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Float(t, () => t.localPosition.y, y => t.localPosition = With(t.localPosition, 1, y), endValue, duration);
        }
        public static Tweener DOMoveX(this Transform t, float endValue, float duration, bool snapping = false)
        {
            return Tweener.Float(t, () => t.position.x, x => t.position = With(t.position, 0, x), endValue, duration);
        }
        public static Tweener DOMove(this Transform t, Vector3 endValue, float duration, bool snapping = false)
        {
            return Tweener.Vector(t, () => t.position, v => t.position = v, endValue, duration);
        }
        /// <summary>
        /// DOTween tweens the world rotation and, with RotateMode.Fast, takes the shortest way
        /// round. This lerps localEulerAngles one component at a time and ignores mode, so DORotate
        /// and DOLocalRotate act the same.
        /// </summary>
        public static Tweener DORotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return Tweener.Vector(t, () => t.localEulerAngles, v => t.localEulerAngles = v, endValue, duration);
        }
        public static Tweener DOLocalRotate(this Transform t, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
        {
            return DORotate(t, endValue, duration, mode);
        }
        public static Tweener DOScale(this Transform t, Vector3 endValue, float duration)
        {
            return Tweener.Vector(t, () => t.localScale, v => t.localScale = v, endValue, duration);
        }
        public static Tweener DOScaleY(this Transform t, float endValue, float duration)
        {
            return Tweener.Float(t, () => t.localScale.y, y => t.localScale = With(t.localScale, 1, y), endValue, duration);
        }
        // Shakes the scale by punch, dying down over the duration and ending where it began.
        public static Tweener DOPunchScale(this Transform t, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1)
        {
            Vector3 start = Vector3.zero;
            // elasticity is ignored; DOTween uses it to set how far the shake swings back past the
            // start.
            return DOTween.Add(new Tweener(() => start = t.localScale,
                p => t.localScale = start + punch * (float)(Math.Sin(p * Math.PI * (vibrato + 1)) * (1 - p))), t, duration);
        }
        /// <summary>
        /// complete is ignored. The target's tweens are only killed, never moved to their end with
        /// onComplete called, as DOTween does when it is true.
        /// </summary>
        public static int DOKill(this Transform t, bool complete = false) { return DOTween.KillTarget(t); }
        public static Tweener DOFade(this AudioSource a, float endValue, float duration)
        {
            return Tweener.Float(a, () => a.volume, v => a.volume = v, endValue, duration);
        }
    }
}

namespace DG.Tweening.Core
{
    public class TweenerCore { }
}

namespace DG.Tweening.Plugins
{
    public class ColorPlugin { }
}
