// Stand-in for DOTween (outside code): tweens, sequences and delayed calls, advanced each frame by a hidden kept object.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    /// <summary>
    /// Only four eases exist in this stub, while DOTween's Ease has many more.
    /// </summary>
    public enum Ease { Linear, InOutSine, OutQuad, OutBack }
    public enum LoopType { Restart, Yoyo }

    public class Tween
    {
        public object id, target;
        public float duration, position;
        public Ease ease = Ease.OutQuad;
        public int loops = 1, completedLoops;
        public LoopType loopType;
        public bool unscaled, started, killed;
        internal Action begin;
        internal Action<float> apply;
        internal TweenCallback onComplete;

        public virtual float Duration => duration;

        internal static float Eval(Ease e, float x)
        {
            float y = x - 1;
            switch (e)
            {
                case Ease.InOutSine: return (1 - Mathf.Cos(Mathf.PI * x)) / 2;
                case Ease.OutQuad: return 1 - y * y;
                case Ease.OutBack: return 1 + 2.70158f * y * y * y + 1.70158f * y * y;
                default: return x;
            }
        }

        internal virtual bool Gone() => killed || (target is UnityEngine.Object o && o == null);

        internal void Begin()
        {
            if (!started) { started = true; begin?.Invoke(); }
        }

        // Sets the state at time t (0..Duration) within one loop.
        internal virtual void Goto(float t) => apply?.Invoke(Eval(ease, Duration > 0 ? t / Duration : 1));

        void Show(float p) => Goto(loopType == LoopType.Yoyo && completedLoops % 2 == 1 ? Duration - p : p);

        internal void Step(float dt)
        {
            Begin();
            position += dt;
            while (position >= Duration)
            {
                Show(Duration);
                completedLoops++;
                if (loops >= 0 && completedLoops >= loops)
                {
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
                if (Duration <= 0) { position = 0; break; }
                position -= Duration;
            }
            Show(position);
        }
    }

    public class Tweener : Tween { }

    public class Sequence : Tween
    {
        public List<Tween> tweens = new List<Tween>();

        public Sequence() { ease = Ease.Linear; }

        public override float Duration { get { float d = 0; foreach (Tween t in tweens) d += t.Duration; return d; } }

        public Sequence Append(Tween t)
        {
            DOTween.tweens.Remove(t);
            tweens.Add(t);
            return this;
        }

        internal override bool Gone() => base.Gone() || tweens.Exists(t => t.Gone());

        // The appended tweens play one after another; each takes its start value when reached.
        internal override void Goto(float t)
        {
            float d = Duration, at = d > 0 ? Eval(ease, t / d) * d : 0, off = 0;
            foreach (Tween k in tweens)
            {
                if (at < off) break;
                k.Begin();
                k.Goto(Mathf.Min(at - off, k.Duration));
                off += k.Duration;
            }
        }
    }

    public static class DOTween
    {
        public static List<Tween> tweens = new List<Tween>();
        static GameObject runner;

        internal static T Add<T>(T t) where T : Tween
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(runner);
                runner.AddComponent<TweenRunner>();
            }
            tweens.Add(t);
            return t;
        }

        public static Sequence Sequence() => Add(new Sequence());

        public static int Kill(object idOrTarget)
        {
            int n = 0;
            foreach (Tween t in tweens)
                if (idOrTarget != null && !t.killed && (Equals(t.id, idOrTarget) || t.target == idOrTarget)) { t.killed = true; n++; }
            return n;
        }

        internal static void Update()
        {
            int n = tweens.Count;
            for (int i = 0; i < n && i < tweens.Count; i++)
                if (!tweens[i].Gone()) tweens[i].Step(tweens[i].unscaled ? Time.unscaledDeltaTime : Time.deltaTime);
            tweens.RemoveAll(t => t.Gone());
        }

        internal static Tweener To<T>(object target, Func<T> get, Action<T> set, T end, float duration, Func<T, T, float, T> lerp)
        {
            T from = default(T);
            return Add(new Tweener { target = target, duration = duration, begin = () => from = get(), apply = e => set(lerp(from, end, e)) });
        }
    }

    public class TweenRunner : MonoBehaviour
    {
        void Update() => DOTween.Update();
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true) =>
            DOTween.Add(new Tween { duration = delay, onComplete = callback, unscaled = ignoreTimeScale, ease = Ease.Linear });
    }

    public static class TweenExtensions
    {
        public static T SetId<T>(this T t, object id) where T : Tween { t.id = id; return t; }
        public static T SetEase<T>(this T t, Ease ease) where T : Tween { t.ease = ease; return t; }
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween { t.unscaled = isIndependentUpdate; return t; }
        public static T SetLoops<T>(this T t, int loops, LoopType loopType = LoopType.Restart) where T : Tween
        {
            t.loops = loops;
            t.loopType = loopType;
            return t;
        }

        static Color Lerp(Color a, Color b, float e) => Color.Lerp(a, b, e);
        static Vector3 Lerp(Vector3 a, Vector3 b, float e) => a + (b - a) * e;

        public static Tweener DOColor(this Material m, Color end, float duration) =>
            DOTween.To(m, () => m.color, c => m.color = c, end, duration, Lerp);

        public static Tweener DOColor(this Light l, Color end, float duration) =>
            DOTween.To(l, () => l.color, c => l.color = c, end, duration, Lerp);

        public static Tweener DOScale(this Transform tr, Vector3 end, float duration) =>
            DOTween.To(tr, () => tr.localScale, s => tr.localScale = s, end, duration, Lerp);

        // Random offsets around the start scale, fading out, back to the start at the end.
        public static Tweener DOShakeScale(this Transform tr, float duration, float strength = 1) =>
            DOTween.To(tr, () => tr.localScale, s => tr.localScale = s, Vector3.zero, duration, (a, b, e) => e >= 1 ? a :
                a + new Vector3(Rand(), Rand(), Rand()) * (strength * (1 - e))).SetEase(Ease.Linear);

        /// <summary>
        /// The stub draws a fresh random offset on each axis every frame. DOTween's DOShakeScale
        /// moves through a set number of shake points given by its vibrato argument.
        /// </summary>
        static float Rand() => UnityEngine.Random.Range(-1f, 1f);
    }
}
