// Small working replacement for DOTween (DG.Tweening): position and scale tweens of a transform with
// the eases that the scripts use, a delay and a completion callback, and DOKill of a transform's tweens.
// PlayerLoop advances them each frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Holds only four of DOTween's many eases.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        InOutSine,
        OutExpo
    }

    public class Tween
    {
        internal float delay, duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal TweenCallback onComplete;
        internal bool killed;

        /// <summary>
        /// Takes no complete flag, unlike DOTween's Kill(bool complete), so a tween here cannot be
        /// forced to its end value when killed.
        /// </summary>
        public void Kill()
        {
            killed = true;
        }
    }

    public class Tweener : Tween
    {
        internal readonly Transform target;
        readonly Func<Vector3> getter;
        readonly Action<Vector3> setter;
        readonly Vector3 endValue;
        Vector3 startValue;
        bool started;

        internal Tweener(Transform target, Func<Vector3> getter, Action<Vector3> setter, Vector3 endValue, float duration)
        {
            this.target = target;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            Core.TweenManager.Add(this);
        }

        // Returns true when the tween has reached its end.
        internal bool Advance(float deltaTime)
        {
            elapsed += deltaTime;
            if (elapsed < delay)
                return false;
            if (!started)
            {
                startValue = getter();
                started = true;
            }
            float t = duration > 0 ? Mathf.Clamp((elapsed - delay) / duration, 0, 1) : 1;
            setter(Vector3.LerpUnclamped(startValue, endValue, Core.TweenManager.Evaluate(ease, t)));
            return t >= 1;
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.position, v => target.position = v, endValue, duration);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return new Tweener(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }

        // Kills the target's tweens: they neither finish nor call back.
        public static void DOKill(this Component target)
        {
            // Returns nothing and takes no complete flag, unlike DOTween's DOKill, which returns
            // how many tweens it killed.
            Core.TweenManager.Kill(target.transform);
        }
    }

    public static class TweenSettingsExtensions
    {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            t.ease = ease;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            t.delay = delay;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            t.onComplete = action;
            return t;
        }
    }
}

namespace DG.Tweening.Core
{
    public static class TweenManager
    {
        static List<Tweener> tweens = new List<Tweener>();

        internal static void Add(Tweener tween)
        {
            tweens.Add(tween);
        }

        internal static void Kill(Transform target)
        {
            tweens.FindAll(tween => tween.target == target).ForEach(tween => tween.Kill());
        }

        internal static void Clear()
        {
            tweens = new List<Tweener>();
        }

        internal static void Update(float deltaTime)
        {
            foreach (Tweener tween in tweens.ToArray())
            {
                if (tween.killed)
                {
                    tweens.Remove(tween);
                    continue;
                }
                if (!tween.Advance(deltaTime))
                    continue;
                tweens.Remove(tween);
                try
                {
                    tween.onComplete?.Invoke();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        internal static float Evaluate(Ease ease, float t)
        {
            switch (ease)
            {
                case Ease.Linear:
                    return t;
                case Ease.InOutSine:
                    return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
                case Ease.OutExpo:
                    return t >= 1 ? 1 : 1 - (float)Math.Pow(2, -10 * t);
                default:
                    return -t * (t - 2);
            }
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    // The options of a vector tween; this replacement's tweens take none.
    public struct VectorOptions
    {
    }
}
