// Stand-in for DOTween's static entry and shortcut extensions (DG.Tweening); not DOTween's code.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public static class DOTween
    {
        public static Tween To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) =>
            new Tween(null, duration, () => {
                var from = getter();
                return t => setter(from + (endValue - from) * t);
            });
    }

    public static class ShortcutExtensions
    {
        // Kills the tweens of this target, first running them to their end when complete is set.
        public static int DOKill(this Component target, bool complete = false) => DOTweenComponent.Kill(target, complete);

        public static Tween DOMove(this Transform target, Vector3 endValue, float duration) =>
            new Tween(target, duration, () => {
                var from = target.position;
                return t => target.position = Vector3.LerpUnclamped(from, endValue, t);
            });

        public static Tween DOLookAt(this Transform target, Vector3 towards, float duration) =>
            new Tween(target, duration, () => {
                var from = target.rotation;
                var dir = towards - target.position;
                var to = dir == Vector3.zero ? from : Quaternion.LookRotation(dir);
                return t => target.rotation = Quaternion.Slerp(from, to, t);
            });

        // Moves in a straight line while hopping numJumps times, each arc jumpPower above that line.
        public static Tween DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps = 1, float duration = 1f) =>
            new Tween(target, duration, () => {
                var from = target.position;
                return t => {
                    var hop = t * numJumps % 1;
                    target.position = Vector3.LerpUnclamped(from, endValue, t) + Vector3.up * (jumpPower * 4 * hop * (1 - hop));
                };
            });

        // A Catmull-Rom curve from the current position through the waypoints, moved along at even
        // speed by length (each segment measured in resolution steps).
        public static Tween DOPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.CatmullRom,
            PathMode pathMode = PathMode.Full3D, int resolution = 10)
        {
            Tween tween = null;
            // In this stub, pathType and pathMode are ignored and the path is always a Catmull-Rom
            // curve. DOTween uses the path type it is given, and its default path type is Linear,
            // not CatmullRom.
            tween = new Tween(target, duration, () => {
                var pts = new List<Vector3> { target.position };
                pts.AddRange(path);
                var samples = new List<Vector3> { pts[0] };
                var lengths = new List<float> { 0 };
                for (var i = 0; i < pts.Count - 1; i++)
                {
                    var p0 = pts[Math.Max(i - 1, 0)];
                    var p3 = pts[Math.Min(i + 2, pts.Count - 1)];
                    for (var s = 1; s <= resolution; s++)
                    {
                        var p = CatmullRom(p0, pts[i], pts[i + 1], p3, (float)s / resolution);
                        lengths.Add(lengths[lengths.Count - 1] + Vector3.Distance(samples[samples.Count - 1], p));
                        samples.Add(p);
                    }
                }
                var total = lengths[lengths.Count - 1];
                tween.path = pct => {
                    var d = pct * total;
                    var k = 1;
                    while (k < lengths.Count - 1 && lengths[k] < d) k++;
                    var seg = lengths[k] - lengths[k - 1];
                    return samples.Count == 1 ? samples[0]
                        : Vector3.Lerp(samples[k - 1], samples[k], seg > 0 ? (d - lengths[k - 1]) / seg : 1);
                };
                return t => target.position = tween.path(t);
            });
            return tween;
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t) =>
            0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t));
    }

    // Hidden object that advances every tween once a frame; made again after the engine is reset.
    internal class DOTweenComponent : MonoBehaviour
    {
        static DOTweenComponent instance;
        static readonly List<Tween> tweens = new List<Tween>();

        internal static void Add(Tween tween)
        {
            if (instance == null)
            {
                tweens.Clear();
                var go = new GameObject("[DOTween]");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<DOTweenComponent>();
            }
            tweens.Add(tween);
        }

        internal static int Kill(object target, bool complete)
        {
            var hits = tweens.FindAll(t => !t.killed && t.target == target);
            foreach (var t in hits) t.Kill(complete);
            return hits.Count;
        }

        void Update()
        {
            foreach (var t in tweens.ToArray()) t.Step(Time.deltaTime);
            tweens.RemoveAll(t => t.killed);
        }
    }
}
