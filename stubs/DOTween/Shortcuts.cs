// Small working replacement of the DOTween library (DG.Tweening): the shortcuts that the game calls.
namespace DG.Tweening {
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    internal static class Tweens {
        private static readonly System.Random _random = new System.Random();

        public static Tweener Vector(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 end) {
            var start = Vector3.zero;
            return DOTween.To(target, duration, () => start = get(), t => set(t == 1f ? end : start + (end - start) * t));
        }

        public static Tweener Float(object target, float duration, Func<float> get, Action<float> set, float end) {
            var start = 0f;
            return DOTween.To(target, duration, () => start = get(), t => set(t == 1f ? end : start + (end - start) * t));
        }

        public static Tweener Axis(Transform target, float duration, int axis, bool local, float end) {
            return Float(target, duration, () => (local ? target.localPosition : target.position)[axis], value => {
                var p = local ? target.localPosition : target.position;
                p[axis] = value;
                if (local) {
                    target.localPosition = p;
                } else {
                    target.position = p;
                }
            }, end);
        }

        /// <summary>RotateMode.Fast: each angle takes the shortest way to its end value.</summary>
        public static Tweener Rotation(Transform target, float duration, bool local, Vector3 end) {
            Vector3 start = Vector3.zero, delta = Vector3.zero;
            return DOTween.To(target, duration, () => {
                start = (local ? target.localRotation : target.rotation).eulerAngles;
                delta = new Vector3(Mathf.DeltaAngle(start.x, end.x), Mathf.DeltaAngle(start.y, end.y), Mathf.DeltaAngle(start.z, end.z));
            }, t => {
                var rotation = Quaternion.Euler(start + delta * t);
                if (local) {
                    target.localRotation = rotation;
                } else {
                    target.rotation = rotation;
                }
            });
        }

        /// <summary>Swings out along the punch and back, weaker each time, and ends where it began.</summary>
        public static Tweener Punch(object target, float duration, Func<Vector3> get, Action<Vector3> set, Vector3 punch, int vibrato, float elasticity) {
            var start = Vector3.zero;
            return DOTween.To(target, duration, () => start = get(), t => {
                var wave = (float) Math.Sin(t * Math.PI * (vibrato + 1)) * (1f - t);
                set(t >= 1f ? start : start + punch * (wave < 0f ? wave * elasticity : wave));
            }).SetEase(Ease.Linear);
        }

        /// <summary>Jumps to random points around the start, weaker each time, and ends where it began.</summary>
        public static Tweener Shake(object target, float duration, Func<Vector3> get, Action<Vector3> set, float strength) {
            var start = Vector3.zero;
            return DOTween.To(target, duration, () => start = get(), t => {
                var angle = _random.NextDouble() * Math.PI * 2;
                var amplitude = strength * (1f - t);
                set(t >= 1f ? start : start + new Vector3((float) Math.Cos(angle) * amplitude, (float) Math.Sin(angle) * amplitude, 0f));
            }).SetEase(Ease.Linear);
        }
    }

    public static class ShortcutExtensions {
        /// <summary>
        /// The snapping argument is ignored here and in the other shortcuts, so values are never
        /// rounded; in DOTween, snapping true rounds the tweened values to whole numbers.
        /// </summary>
        public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            return Tweens.Vector(target, duration, () => target.position, v => target.position = v, endValue);
        }

        public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
            return Tweens.Vector(target, duration, () => target.localPosition, v => target.localPosition = v, endValue);
        }

        public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false) {
            return Tweens.Axis(target, duration, 0, true, endValue);
        }

        public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
            return Tweens.Axis(target, duration, 1, true, endValue);
        }

        public static Tweener DOLocalMoveZ(this Transform target, float endValue, float duration, bool snapping = false) {
            return Tweens.Axis(target, duration, 2, true, endValue);
        }

        public static Tweener DOScale(this Transform target, Vector3 endValue, float duration) {
            return Tweens.Vector(target, duration, () => target.localScale, v => target.localScale = v, endValue);
        }

        public static Tweener DOScale(this Transform target, float endValue, float duration) {
            return target.DOScale(Vector3.one * endValue, duration);
        }

        public static Tweener DOScaleX(this Transform target, float endValue, float duration) {
            return Tweens.Float(target, duration, () => target.localScale.x, x => target.localScale = new Vector3(x, target.localScale.y, target.localScale.z), endValue);
        }

        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return Tweens.Rotation(target, duration, false, endValue);
        }

        public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
            return Tweens.Rotation(target, duration, true, endValue);
        }

        public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f, bool snapping = false) {
            return Tweens.Punch(target, duration, () => target.localPosition, v => target.localPosition = v, punch, vibrato, elasticity);
        }

        public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
            return Tweens.Punch(target, duration, () => target.localScale, v => target.localScale = v, punch, vibrato, elasticity);
        }

        public static Tweener DOPunchRotation(this Transform target, Vector3 punch, float duration, int vibrato = 10, float elasticity = 1f) {
            return Tweens.Punch(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, punch, vibrato, elasticity);
        }

        /// <summary>
        /// Vibrato and randomness are ignored, though DOTween uses both to shape the shake; here
        /// each frame jumps to a new random point on a circle in the X-Y plane, and the circle's
        /// radius falls linearly from strength to zero.
        /// </summary>
        public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f, bool snapping = false) {
            return Tweens.Shake(target, duration, () => target.localPosition, v => target.localPosition = v, strength);
        }

        /// <summary>
        /// As in DOShakePosition, vibrato and randomness are ignored, and the Z part of the scale
        /// is never moved.
        /// </summary>
        public static Tweener DOShakeScale(this Transform target, float duration, float strength = 1f, int vibrato = 10, float randomness = 90f) {
            return Tweens.Shake(target, duration, () => target.localScale, v => target.localScale = v, strength);
        }

        /// <summary>
        /// DOTween's complete argument is missing, so the killed tweens never jump to their end
        /// values and their OnComplete is not called.
        /// </summary>
        public static int DOKill(this Component target) {
            return DOTween.Kill(target);
        }
    }

    public static class ShortcutExtensions43 {
        public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
            return Tweens.Float(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration) {
            var start = Color.white;
            return DOTween.To(target, duration, () => start = target.color, t => target.color = Color.Lerp(start, endValue, t));
        }
    }

    public static class ShortcutExtensions46 {
        public static Tweener DOFade(this Graphic target, float endValue, float duration) {
            return Tweens.Float(target, duration, () => target.color.a, a => target.color = new Color(target.color.r, target.color.g, target.color.b, a), endValue);
        }

        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
            return Tweens.Float(target, duration, () => target.alpha, a => target.alpha = a, endValue);
        }

        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
            return Tweens.Vector(target, duration, () => target.anchoredPosition, v => target.anchoredPosition = v, endValue);
        }

        public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
            return Tweens.Vector(target, duration, () => target.sizeDelta, v => target.sizeDelta = v, endValue);
        }
    }

    public static class ShortcutExtensions50 {
        public static Tweener DOFade(this AudioSource target, float endValue, float duration) {
            return Tweens.Float(target, duration, () => target.volume, v => target.volume = v, endValue);
        }
    }
}
