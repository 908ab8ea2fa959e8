// Stand-in for DOTween's Tween, its settings and queries (DG.Tweening); not DOTween's code.
using System;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();
    public delegate T DOGetter<out T>();
    public delegate void DOSetter<in T>(T pNewValue);

    public enum Ease { Linear, InCirc, OutQuad }
    public enum PathType { CatmullRom }
    public enum PathMode { Full3D }

    // A tween runs from its first frame (when it takes its start values) for duration seconds of
    // scaled time, applying the eased progress each frame; Ease.OutQuad unless set.
    public class Tween
    {
        internal readonly object target;
        readonly float duration;
        readonly Func<Action<float>> startup;
        Action<float> apply;
        float elapsed;
        Ease ease = Ease.OutQuad;
        TweenCallback onComplete, onUpdate;
        internal Func<float, Vector3> path;
        internal bool killed;

        internal Tween(object target, float duration, Func<Action<float>> startup)
        {
            this.target = target;
            this.duration = duration;
            this.startup = startup;
            DOTweenComponent.Add(this);
        }

        public Tween SetEase(Ease ease) { this.ease = ease; return this; }
        public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }
        public Tween OnUpdate(TweenCallback action) { onUpdate = action; return this; }

        public float ElapsedPercentage(bool includeLoops = true) => duration > 0 ? Mathf.Clamp01(elapsed / duration) : 1;

        // The point at that share of the path's length (path tweens only, once started).
        public Vector3 PathGetPoint(float pathPercentage) => path == null ? Vector3.zero : path(Mathf.Clamp01(pathPercentage));

        public void Kill(bool complete = false)
        {
            if (killed) return;
            if (complete) Step(float.PositiveInfinity);
            killed = true;
        }

        internal void Step(float dt)
        {
            if (killed) return;
            if (target is UnityEngine.Object o && o == null) { killed = true; return; }
            apply ??= startup();
            elapsed = Mathf.Min(elapsed + dt, duration);
            apply(Eased(ElapsedPercentage()));
            onUpdate?.Invoke();
            if (killed || elapsed < duration) return;
            killed = true;
            onComplete?.Invoke();
        }

        float Eased(float t) => ease switch {
            Ease.Linear => t,
            Ease.InCirc => 1 - Mathf.Sqrt(1 - t * t),
            _ => t * (2 - t),
        };
    }
}
