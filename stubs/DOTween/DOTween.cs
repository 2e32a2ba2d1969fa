// Small working replacement for the DOTween tweening library: moves, rotations and paths on a
// Transform, advanced by the engine loop in scaled time, with eases, loops and callbacks.
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening.Core.Easing;
using UnityEngine;

namespace DG.Tweening
{
    public enum Ease { Linear, OutQuad }
    public enum PathType { Linear, CatmullRom }
    public enum PathMode { Full3D, TopDown2D }
    public enum LoopType { Restart, Yoyo }

    public delegate void TweenCallback();
    public delegate void TweenCallback<in T>(T value);

    public class Tweener
    {
        internal Transform target;
        internal Action<float> apply;
        internal float duration, elapsed;
        internal Ease ease = Ease.OutQuad;
        internal int loops = 1, loopsDone;
        internal LoopType loopType;
        internal TweenCallback onComplete;
        internal TweenCallback<int> onWaypointChange;
        internal float[] waypointAt = new float[0];
        internal int waypointsPassed;

        public Tweener SetEase(Ease ease) { this.ease = ease; return this; }
        public Tweener SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
        public Tweener OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tweener OnWaypointChange(TweenCallback<int> action) { onWaypointChange = action; return this; }

        /// <summary>Moves the tween on; false once it has completed.</summary>
        internal bool Advance(float delta)
        {
            elapsed += delta;
            while (true)
            {
                float t = duration <= 0 ? 1 : Math.Min(elapsed / duration, 1);
                bool backwards = loopType == LoopType.Yoyo && loopsDone % 2 == 1;
                apply(EaseManager.Evaluate(ease, backwards ? 1 - t : t, 1));
                for (; !backwards && waypointsPassed < waypointAt.Length && waypointAt[waypointsPassed] <= t; waypointsPassed++)
                    onWaypointChange?.Invoke(waypointsPassed);
                if (t < 1) return true;
                loopsDone++;
                if (loops >= 0 && loopsDone >= Math.Max(loops, 1))
                {
                    onComplete?.Invoke();
                    return false;
                }
                elapsed -= duration;
                waypointsPassed = 0;
            }
        }
    }

    /// <summary>
    /// Kill here matches only a tween's target; DOTween's Kill also matches ids set with SetId and
    /// takes a complete flag.
    /// </summary>
    public static class DOTween
    {
        internal static readonly List<Tweener> tweens = new List<Tweener>();
        static DOTweenComponent runner;

        internal static Tweener Add(Transform target, float duration, Action<float> apply)
        {
            if (runner == null)
            {
                tweens.Clear();
                runner = new GameObject("[DOTween]").AddComponent<DOTweenComponent>();
            }
            var tween = new Tweener { target = target, duration = duration, apply = apply };
            tweens.Add(tween);
            return tween;
        }

        /// <summary>Kills every tween on that target, without completing it.</summary>
        public static int Kill(object targetOrId) => tweens.RemoveAll(t => ReferenceEquals(t.target, targetOrId));
    }

    /// <summary>Advances the tweens once a frame, as DOTween's own hidden object does.</summary>
    public class DOTweenComponent : MonoBehaviour
    {
        void Update()
        {
            foreach (var tween in DOTween.tweens.ToList())
                if (tween.target == null || !DOTween.tweens.Contains(tween) || !tween.Advance(Time.deltaTime))
                    DOTween.tweens.Remove(tween);
        }
    }

    public static class ShortcutExtensions
    {
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.position;
            return DOTween.Add(target, duration, t => target.position = start + (endValue - start) * t);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration)
        {
            var start = target.rotation.eulerAngles;
            return DOTween.Add(target, duration, t => target.rotation = new Quaternion { eulerAngles = start + (endValue - start) * t });
        }

        /// <summary>From the current local position through each waypoint in turn, at an even speed.</summary>
        public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear,
            PathMode pathMode = PathMode.Full3D, int resolution = 10, Color? gizmoColor = null)
        {
            // pathMode, resolution and gizmoColor are ignored. In DOTween, resolution sets how
            // finely a CatmullRom path is sampled, and gizmoColor only tints the path drawn in the
            // editor.
            var points = new[] { target.localPosition }.Concat(path).ToArray();
            var lengths = new float[points.Length];
            for (int i = 1; i < points.Length; i++) lengths[i] = lengths[i - 1] + (points[i] - points[i - 1]).magnitude;
            float total = Math.Max(lengths[points.Length - 1], 1e-6f);
            var tween = DOTween.Add(target, duration, t =>
            {
                int i = 1;
                while (i < points.Length - 1 && lengths[i] < t * total) i++;
                float span = lengths[i] - lengths[i - 1];
                float u = span <= 0 ? 1 : (t * total - lengths[i - 1]) / span;
                target.localPosition = pathType == PathType.CatmullRom
                    ? CatmullRom(points[Math.Max(i - 2, 0)], points[i - 1], points[i], points[Math.Min(i + 1, points.Length - 1)], u)
                    : points[i - 1] + (points[i] - points[i - 1]) * u;
            });
            tween.waypointAt = path.Select((p, i) => lengths[i + 1] / total).ToArray();
            return tween;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float u) =>
            (p1 * 2 + (p2 - p0) * u + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (u * u) + (p1 * 3 - p0 - p2 * 3 + p3) * (u * u * u)) * 0.5f;
    }
}

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        /// <summary>The eased share, from 0 to 1, of a tween that is at time of duration.</summary>
        public static float Evaluate(Ease easeType, float time, float duration)
        {
            float t = time / duration;
            switch (easeType)
            {
                case Ease.Linear: return t;
                default: return 1 - (1 - t) * (1 - t);
            }
        }
    }
}
