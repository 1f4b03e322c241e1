namespace Game.Host {
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using DG.Tweening;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Plays the game as a player would: runs frames, finds what is on the screen, and taps, drags, holds
    /// and presses keys on it. The host's commands and the tests both go through here.
    /// </summary>
    public static class Driver {
        /// <summary>Runs frames until no tween plays and no coroutine waits, for ten seconds at the most.</summary>
        public static void Settle() {
            Runner.Frame();
            for (var frame = 0; frame < 600 && (DOTween.TotalPlayingTweens() > 0 || Runner.CoroutineCount > 0); frame++) {
                Runner.Frame();
            }
        }

        public static void Wait(float seconds) {
            for (var time = 0f; time < seconds - 1e-4f; time += Time.frameStep) {
                Runner.Frame();
            }
        }

        /// <summary>An active object by its name or by a path that ends with it ("(Clone)" left out), or by the text it shows.</summary>
        public static GameObject Find(string name) {
            var active = Active().ToList();
            return active.FirstOrDefault(obj => ("/" + Path(obj).Replace("(Clone)", "")).EndsWith("/" + name))
                ?? active.FirstOrDefault(obj => Text(obj) == name);
        }

        public static Vector2 ScreenPoint(Vector3 world) {
            return Camera.main.WorldToScreenPoint(world);
        }

        public static void Press(GameObject target, Vector3 world, int finger = 0) {
            Runner.PointerDown(target, ScreenPoint(world), finger);
            Runner.Frame();
        }

        /// <summary>Moves the pressed pointer in a straight line, one drag event a frame.</summary>
        public static void Move(Vector3 from, Vector3 to, float seconds, int finger = 0) {
            var frames = Mathf.Max(1f, Mathf.RoundToInt(seconds / Time.frameStep));
            for (var frame = 1; frame <= frames; frame++) {
                Runner.PointerDrag(ScreenPoint(Vector3.Lerp(from, to, frame / frames)), finger);
                Runner.Frame();
            }
        }

        public static void Release(Vector3 world, bool overTarget, int finger = 0) {
            Runner.PointerUp(ScreenPoint(world), overTarget, finger);
            Runner.Frame();
        }

        public static void Tap(GameObject target) {
            Press(target, target.transform.position);
            Release(target.transform.position, true);
            Settle();
        }

        public static void Tap(string name) {
            Tap(Find(name));
        }

        /// <summary>Press at one world point, drag to another and release; a click follows when the release is over the target.</summary>
        public static void Drag(GameObject target, Vector2 from, Vector2 to, float seconds = 0.5f) {
            Press(target, from);
            Move(from, to, seconds);
            var collider = target.GetComponent<BoxCollider2D>();
            Release(to, collider != null && collider.OverlapPoint(to));
            Settle();
        }

        public static void Hold(GameObject target, float seconds) {
            Press(target, target.transform.position);
            Wait(seconds);
            Release(target.transform.position, true);
            Settle();
        }

        public static void Key(KeyCode key) {
            Runner.PressKey(key);
            Settle();
        }

        public static IEnumerable<GameObject> Active() {
            var stack = new Stack<Transform>();
            foreach (var root in Runner.Roots.Reverse()) {
                stack.Push(root.transform);
            }
            while (stack.Count > 0) {
                var t = stack.Pop();
                if (!t.gameObject.activeSelf || t.name == "[DOTween]") {
                    continue;
                }
                yield return t.gameObject;
                for (var i = t.childCount - 1; i >= 0; i--) {
                    stack.Push(t.GetChild(i));
                }
            }
        }

        public static string Path(GameObject obj) {
            var path = obj.name;
            for (var t = obj.transform.parent; t != null; t = t.parent) {
                path = t.name + "/" + path;
            }
            return path;
        }

        public static string Text(GameObject obj) {
            var tmp = obj.GetComponent<TMP_Text>();
            var text = obj.GetComponent<Text>();
            var mesh = obj.GetComponent<TextMesh>();
            return tmp != null ? tmp.text : text != null ? text.text : mesh != null ? mesh.text : null;
        }

        /// <summary>Every active object, a line each: its path, its text and sprite, and what else a screen would show.</summary>
        public static string Look() {
            var lines = new StringBuilder();
            foreach (var obj in Active()) {
                var line = new StringBuilder(Path(obj));
                var text = Text(obj);
                if (!string.IsNullOrEmpty(text)) {
                    line.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                }
                var image = obj.GetComponent<Image>();
                var sprite = obj.GetComponent<SpriteRenderer>();
                var shown = image != null && image.enabled ? image.sprite : sprite != null && sprite.enabled ? sprite.sprite : null;
                if (shown != null) {
                    line.Append(" [").Append(shown.name).Append(']');
                }
                var alpha = Alpha(obj);
                if (alpha < 0.995f) {
                    line.Append(string.Format(" alpha {0:F2}", alpha));
                }
                if ((obj.GetComponent<Collider2D>() != null || obj.GetComponent<Graphic>() != null) && !Runner.Hittable(obj)) {
                    line.Append(" (not tappable)");
                }
                lines.AppendLine(line.ToString());
            }
            return lines.ToString();
        }

        private static float Alpha(GameObject obj) {
            var group = obj.GetComponent<CanvasGroup>();
            var graphic = obj.GetComponent<Graphic>();
            var sprite = obj.GetComponent<SpriteRenderer>();
            return group != null ? group.alpha : graphic != null ? graphic.color.a : sprite != null ? sprite.color.a : 1f;
        }
    }
}
