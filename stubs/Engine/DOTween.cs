// Stand-in for DOTween (DG.Tweening): tweens of a Transform's scale and position that run in the
// player's frame loop, with SetLoops and OnComplete.
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public enum LoopType { Restart }

    public abstract class ABSSequentiable { }

    public abstract class Tween : ABSSequentiable
    {
        static List<Tween> running = new List<Tween>();
        static bool hooked;
        internal TweenCallback onComplete;
        internal int loops = 1;
        internal float duration, elapsed;

        protected Tween()
        {
            if (!hooked)
            {
                hooked = true;
                EngineLoop.onFrame += Tick;
            }
            running.Add(this);
        }

        internal abstract bool Alive { get; }
        internal abstract void Apply(float t);
        internal abstract void Restart();

        static void Tick()
        {
            foreach (Tween tw in running.ToArray())
            {
                if (!tw.Alive)
                {
                    running.Remove(tw);
                    continue;
                }
                tw.elapsed += Time.deltaTime;
                tw.Apply(tw.duration <= 0 ? 1 : Math.Min(1, tw.elapsed / tw.duration));
                if (tw.elapsed < tw.duration) continue;
                if (tw.loops == 1)
                {
                    running.Remove(tw);
                    tw.onComplete?.Invoke();
                }
                else
                {
                    if (tw.loops > 1) tw.loops--;
                    tw.elapsed = 0;
                    tw.Restart();
                }
            }
        }
    }

    public abstract class Tweener : Tween { }

    public static class TweenSettingsExtensions
    {
        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween
        {
            t.loops = loops;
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
        static TweenerCore<Vector3, Vector3, VectorOptions> To(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 end, float duration)
        {
            return new TweenerCore<Vector3, Vector3, VectorOptions>(target, get, set, end, duration);
        }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOScale(this Transform target, Vector3 endValue, float duration)
        {
            return To(target, () => target.localScale, v => target.localScale = v, endValue, duration);
        }
        /// <summary>
        /// The snapping flag is ignored here, unlike DOTween, where true rounds the tweened values
        /// to whole numbers. x and z are fixed at their values when the tween is made and are
        /// rewritten every frame, whereas DOTween's DOLocalMoveY moves only y.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            return To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(p.x, endValue, p.z), duration);
        }
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
        {
            return To(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
        }
        /// <summary>
        /// Works like DOLocalMoveY on the x axis: snapping is ignored, and y and z are held at
        /// their values from when the tween was made, whereas DOTween moves only x.
        /// </summary>
        public static TweenerCore<Vector3, Vector3, VectorOptions> DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
        {
            Vector3 p = target.localPosition;
            return To(target, () => target.localPosition, v => target.localPosition = v, new Vector3(endValue, p.y, p.z), duration);
        }
    }
}

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions { }
    public struct VectorOptions : IPlugOptions { }
}

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        Transform target;
        Action<Vector3> set;
        Vector3 from, to;

        internal TweenerCore(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 to, float duration)
        {
            this.target = target;
            this.set = set;
            this.from = get();
            this.to = to;
            this.duration = duration;
        }

        internal override bool Alive { get { return target != null; } }
        internal override void Apply(float t) { set(Vector3.Lerp(from, to, t)); }
        internal override void Restart() { set(from); }
    }
}
