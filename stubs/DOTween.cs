// Stand-in for DOTween (DG.Tweening), a tween engine that is not rebuilt: tweens advance in the
// engine's frames; moves go linearly to their end, jumps end at their end value, shakes and
// spirals only last their duration, and delayed calls run once their delay has passed.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum LoopType
    {
        Yoyo
    }

    public enum SpiralMode
    {
        ExpandThenContract
    }

    public class Tween
    {
        private static readonly List<Tween> running = new List<Tween>();

        internal float duration, elapsed;
        internal int loops = 1, completedLoops;
        internal bool yoyo, killed;
        internal TweenCallback onComplete;

        /// <summary>
        /// Sets the target for a progress from 0 to 1 through one loop.
        /// </summary>
        private readonly Action<float> apply;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            running.Add(this);
        }

        internal static void UpdateAll(float deltaTime)
        {
            foreach (Tween tween in running.ToArray())
            {
                if (!tween.killed)
                {
                    tween.Advance(deltaTime);
                }
            }
            running.RemoveAll(t => t.killed);
        }

        internal static void KillAll()
        {
            running.Clear();
        }

        private void Advance(float deltaTime)
        {
            elapsed += deltaTime;
            while (elapsed >= duration)
            {
                elapsed -= duration;
                completedLoops++;
                apply?.Invoke(Progress(1f));
                if (completedLoops >= loops)
                {
                    killed = true;
                    onComplete?.Invoke();
                    return;
                }
            }
            apply?.Invoke(Progress(elapsed / duration));
        }

        private float Progress(float p)
        {
            bool backwards = yoyo && (p >= 1f ? completedLoops % 2 == 0 : completedLoops % 2 == 1);
            return backwards ? 1f - p : p;
        }
    }

    public static class TweenExtensions
    {
        /// <summary>
        /// A killed tween never completes; a null tween is ignored.
        /// </summary>
        public static void Kill(this Tween tween)
        {
            if (tween != null)
            {
                tween.killed = true;
            }
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.onComplete = action;
            return tween;
        }

        public static T SetLoops<T>(this T tween, int loops, LoopType loopType) where T : Tween
        {
            tween.loops = loops;
            tween.yoyo = loopType == LoopType.Yoyo;
            return tween;
        }
    }

    public static class DOVirtual
    {
        public static Tween DelayedCall(float delay, TweenCallback callback)
        {
            return new Tween(delay, null).OnComplete(callback);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tween DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            Vector3 from = target.position;
            return new Tween(duration, p => target.position = from + (endValue - from) * p);
        }

        public static Tween DOMoveX(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, 0, endValue, duration);
        }

        public static Tween DOMoveY(this Transform target, float endValue, float duration)
        {
            return MoveAxis(target, 1, endValue, duration);
        }

        /// <summary>
        /// Moves one axis, 0 for x or 1 for y, and leaves the others as they are.
        /// </summary>
        private static Tween MoveAxis(Transform target, int axis, float endValue, float duration)
        {
            float from = axis == 0 ? target.position.x : target.position.y;
            return new Tween(duration, p =>
            {
                Vector3 position = target.position;
                float value = from + (endValue - from) * p;
                position.x = axis == 0 ? value : position.x;
                position.y = axis == 1 ? value : position.y;
                target.position = position;
            });
        }

        public static Tween DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration)
        {
            Vector3 from = target.localPosition;
            return new Tween(duration, p => target.localPosition = from + (endValue - from) * p);
        }

        public static Tween DOShakeScale(this Transform target, float duration, float strength, int vibrato, float randomness, bool fadeOut = true)
        {
            return new Tween(duration, null);
        }

        public static Tween DOSpiral(this Transform target, float duration, Vector3 axis, SpiralMode mode, float speed, float frequency, float depth)
        {
            return new Tween(duration, null);
        }
    }
}
