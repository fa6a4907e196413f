// Stand-in for the DOTween library (DG.Tweening): path and scale tweens on transforms, advanced
// each frame by the engine loop and stopped when their target is destroyed.
// Written for this project from what its scripts call; it is not DOTween's code.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    public enum PathType
    {
        Linear,
        CatmullRom
    }

    public enum PathMode
    {
        Ignore,
        Sidescroller2D
    }

    public enum Ease
    {
        OutQuad,
        Linear
    }

    public class Tweener
    {
        internal Transform Target;
        private readonly Action<float> _apply;
        private float _duration;
        private readonly Func<float> _length;
        private bool _speedBased;
        private Ease _ease;
        private TweenCallback _onComplete;
        private float _elapsed;
        internal bool Killed;
        internal bool LooksAhead;

        internal Tweener(Transform target, float duration, Action<float> apply, Func<float> length = null)
        {
            Target = target;
            _duration = duration;
            _apply = apply;
            _length = length;
            EngineLoop.Tickers.Add(Update);
            ShortcutExtensions.Tweens.Add(this);
        }

        public Tweener SetSpeedBased(bool speedBased = true)
        {
            _speedBased = speedBased;
            return this;
        }

        public Tweener SetEase(Ease ease)
        {
            _ease = ease;
            return this;
        }

        public Tweener OnComplete(TweenCallback action)
        {
            _onComplete = action;
            return this;
        }

        /// <summary>
        /// lookAhead is ignored: the stub turns the target about z to face along the path, unlike
        /// DOTween, which uses the value to look ahead on the path.
        /// </summary>
        public Tweener SetLookAt(float lookAhead)
        {
            LooksAhead = true;
            return this;
        }

        private bool Update(float deltaTime)
        {
            if (_speedBased && _length != null)
            {
                _duration = _length() / _duration;
                _speedBased = false;
            }

            if (Killed || !Target)
            {
                ShortcutExtensions.Tweens.Remove(this);
                return false;
            }

            _elapsed += deltaTime;
            float t = _duration <= 0 ? 1 : Mathf.Clamp01(_elapsed / _duration);
            _apply(_ease == Ease.Linear ? t : t * (2 - t));
            if (t < 1) return true;
            ShortcutExtensions.Tweens.Remove(this);
            _onComplete?.Invoke();
            return false;
        }
    }

    public static class ShortcutExtensions
    {
        internal static readonly List<Tweener> Tweens = new List<Tweener>();

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.localScale;
            return new Tweener(target, duration, t => target.localScale = Vector3.Lerp(start, endValue, t));
        }

        /// <summary>A Catmull-Rom path from the target's position through the points.</summary>
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType, PathMode pathMode)
        {
            // pathType and pathMode are ignored, and every path is a Catmull-Rom curve. In
            // DOTween, PathType.Linear gives straight segments.
            var points = new List<Vector3> { target.position };
            points.AddRange(path.Where(p => p != points.Last()));
            var samples = new List<Vector3>();
            for (int i = 0; i + 1 < points.Count; i++)
            {
                for (int s = 0; s < 20; s++)
                {
                    samples.Add(CatmullRom(points[Math.Max(i - 1, 0)], points[i], points[i + 1],
                        points[Math.Min(i + 2, points.Count - 1)], s / 20f));
                }
            }

            samples.Add(points.Last());
            var lengths = new float[samples.Count];
            for (int i = 1; i < samples.Count; i++) lengths[i] = lengths[i - 1] + Vector3.Distance(samples[i - 1], samples[i]);
            Tweener tweener = null;
            tweener = new Tweener(target, duration, t =>
            {
                float along = t * lengths.Last();
                int i = Math.Max(1, Array.FindIndex(lengths, l => l >= along));
                float segment = lengths[i] - lengths[i - 1];
                var position = Vector3.Lerp(samples[i - 1], samples[i], segment > 0 ? (along - lengths[i - 1]) / segment : 1);
                var direction = samples[i] - samples[i - 1];
                target.position = position;
                if (tweener.LooksAhead && direction.magnitude > 0)
                {
                    target.rotation = Quaternion.Euler(0, 0, Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg);
                }
            }, () => lengths.Last());
            return tweener;
        }

        /// <summary>
        /// complete is ignored: killed tweens stop where they are and never run OnComplete, unlike
        /// DOTween, where true completes them first.
        /// </summary>
        public static int DOKill(this Component target, bool complete = false)
        {
            var killed = Tweens.Where(t => t.Target == target).ToList();
            foreach (var tween in killed) tween.Killed = true;
            Tweens.RemoveAll(killed.Contains);
            return killed.Count;
        }

        private static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
    }
}
