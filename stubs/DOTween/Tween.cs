// Small working replacement of the DOTween library (DG.Tweening): tweens that the engine's frames advance,
// ticked from a MonoBehaviour's Update as DOTween does; delay, start, eased values, completion and kill.
namespace DG.Tweening {
    using System;
    using System.Collections.Generic;
    using UnityEngine;

    public delegate void TweenCallback();

    /// <summary>
    /// Only these eases exist here; DOTween defines many more, such as the Sine eases.
    /// </summary>
    public enum Ease {
        Linear, InQuad, OutQuad, InCubic, OutCubic, OutQuint, InExpo, OutExpo, InCirc, InBack, OutBack, InOutBack, OutBounce, OutElastic
    }

    /// <summary>
    /// DOTween also has FastBeyond360, WorldAxisAdd and LocalAxisAdd; only Fast is available here.
    /// </summary>
    public enum RotateMode {
        Fast
    }

    public abstract class Tween {
        internal object _target;
        internal float _duration;
        internal float _delay;
        internal float _delayElapsed;
        internal float _elapsed;
        internal Ease _ease = Ease.OutQuad;
        internal float _overshoot = 1.70158f;
        internal bool _started;
        internal bool _active = true;
        internal TweenCallback _onStart;
        internal TweenCallback _onUpdate;
        internal TweenCallback _onComplete;

        /// <summary>Reads the start value when the tween starts, after its delay.</summary>
        internal abstract void Startup();

        internal abstract void Apply(float t);

        /// <summary>
        /// includeLoops is ignored, since tweens here never loop; the value leaves out the delay
        /// and stops at the duration.
        /// </summary>
        public float Elapsed(bool includeLoops = true) {
            return _elapsed;
        }

        /// <summary>
        /// Unlike DOTween's Kill(bool complete), there is no way to complete the tween first: it
        /// just stops where it is, and OnComplete is never called.
        /// </summary>
        public void Kill() {
            _active = false;
        }

        internal void Update(float deltaTime) {
            if (_delayElapsed < _delay) {
                _delayElapsed += deltaTime;
                if (_delayElapsed < _delay) {
                    return;
                }
                deltaTime = _delayElapsed - _delay;
            }
            if (!_started) {
                _started = true;
                Startup();
                if (_onStart != null) {
                    _onStart();
                }
                if (!_active) {
                    return;
                }
            }
            _elapsed = Math.Min(_elapsed + deltaTime, _duration);
            var t = _duration > 0f ? _elapsed / _duration : 1f;
            Apply(t >= 1f ? 1f : DOTween.Evaluate(this, t));
            if (_onUpdate != null) {
                _onUpdate();
            }
            if (t >= 1f && _active) {
                _active = false;
                if (_onComplete != null) {
                    _onComplete();
                }
            }
        }
    }

    public class Tweener : Tween {
        private readonly Action _startup;
        private readonly Action<float> _apply;

        internal Tweener(object target, float duration, Action startup, Action<float> apply) {
            _target = target;
            _duration = duration;
            _startup = startup;
            _apply = apply;
        }

        internal override void Startup() {
            _startup();
        }

        internal override void Apply(float t) {
            _apply(t);
        }
    }

    public static class TweenSettingsExtensions {
        public static T SetEase<T>(this T t, Ease ease) where T : Tween {
            t._ease = ease;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease, float overshoot) where T : Tween {
            t._ease = ease;
            t._overshoot = overshoot;
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween {
            t._delay = delay;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween {
            t._onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween {
            t._onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
            t._onComplete = action;
            return t;
        }
    }

    public static class DOTween {
        private static readonly List<Tween> _tweens = new List<Tween>();
        private static DOTweenComponent _component;

        /// <summary>
        /// DOTween.Init takes safe-mode, recycling and logging options and returns a settings
        /// object; here it takes none and only creates the [DOTween] updater object if it is
        /// missing.
        /// </summary>
        public static void Init() {
            Ensure();
        }

        /// <summary>
        /// Tweens are matched only by their target; DOTween also matches ids, which tweens here do
        /// not have.
        /// </summary>
        public static int Kill(object target) {
            var count = 0;
            foreach (var tween in _tweens.ToArray()) {
                if (tween._active && Equals(tween._target, target)) {
                    tween.Kill();
                    count++;
                }
            }
            return count;
        }

        public static int TotalPlayingTweens() {
            var count = 0;
            foreach (var tween in _tweens) {
                if (tween._active) {
                    count++;
                }
            }
            return count;
        }

        internal static Tweener To(object target, float duration, Action startup, Action<float> apply) {
            Ensure();
            var tween = new Tweener(target, duration, startup, apply);
            _tweens.Add(tween);
            return tween;
        }

        private static void Ensure() {
            if (_component == null) {
                var obj = new GameObject("[DOTween]");
                _component = obj.AddComponent<DOTweenComponent>();
            }
        }

        internal static void Update(float deltaTime) {
            var count = _tweens.Count;
            for (var i = 0; i < count; i++) {
                var tween = _tweens[i];
                if (!tween._active) {
                    continue;
                }
                var target = tween._target as UnityEngine.Object;
                if (!ReferenceEquals(target, null) && !target) {
                    tween._active = false;
                    continue;
                }
                try {
                    tween.Update(deltaTime);
                } catch (Exception e) {
                    tween._active = false;
                    Runner.Exceptions.Add(e);
                    UnityEngine.Debug.LogException(e);
                }
            }
            _tweens.RemoveAll(tween => !tween._active);
        }

        internal static void Clear() {
            _tweens.Clear();
        }

        internal static float Evaluate(Tween tween, float t) {
            var s = tween._overshoot;
            switch (tween._ease) {
                case Ease.Linear: return t;
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: t -= 1f; return t * t * t + 1f;
                case Ease.OutQuint: t -= 1f; return t * t * t * t * t + 1f;
                case Ease.InExpo: return t <= 0f ? 0f : (float) Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return t >= 1f ? 1f : 1f - (float) Math.Pow(2, -10 * t);
                case Ease.InCirc: return 1f - (float) Math.Sqrt(1f - t * t);
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: t -= 1f; return t * t * ((s + 1f) * t + s) + 1f;
                case Ease.InOutBack:
                    s *= 1.525f;
                    t *= 2f;
                    if (t < 1f) {
                        return 0.5f * (t * t * ((s + 1f) * t - s));
                    }
                    t -= 2f;
                    return 0.5f * (t * t * ((s + 1f) * t + s) + 2f);
                case Ease.OutBounce:
                    if (t < 1f / 2.75f) {
                        return 7.5625f * t * t;
                    }
                    if (t < 2f / 2.75f) {
                        t -= 1.5f / 2.75f;
                        return 7.5625f * t * t + 0.75f;
                    }
                    if (t < 2.5f / 2.75f) {
                        t -= 2.25f / 2.75f;
                        return 7.5625f * t * t + 0.9375f;
                    }
                    t -= 2.625f / 2.75f;
                    return 7.5625f * t * t + 0.984375f;
                case Ease.OutElastic:
                    if (t <= 0f || t >= 1f) {
                        return t;
                    }
                    return (float) (Math.Pow(2, -10 * t) * Math.Sin((t - 0.075f) * (2 * Math.PI) / 0.3f)) + 1f;
                default: return t;
            }
        }
    }

    /// <summary>Ticks every tween from its Update; killed with its object, it takes the tweens along.</summary>
    public class DOTweenComponent : MonoBehaviour {
        private void Update() {
            DOTween.Update(Time.deltaTime);
        }

        private void OnDestroy() {
            DOTween.Clear();
        }
    }
}
