using System;
using Game.Components;
using Game.Host;
using UnityEngine;

namespace Game.Tests {
    /// <summary>A level built as its prefab would hold it: the objects and fields its scripts use, on a placeholder level.</summary>
    public class Layout {
        public readonly LevelController Level;
        private readonly int _id;

        public Layout(int id) {
            _id = id;
            Level = Scene.Level(string.Format("Level{0:D3}", id), LevelController.LevelType.Magic);
        }

        public T Add<T>(string name, float x, float y, params Type[] more) where T : Component {
            return Add(name, Level.transform, x, y, typeof(T), more).GetComponent<T>();
        }

        public T Add<T>(string name, Component parent, float x = 0f, float y = 0f, params Type[] more) where T : Component {
            return Add(name, parent.transform, x, y, typeof(T), more).GetComponent<T>();
        }

        private static GameObject Add(string name, Transform parent, float x, float y, Type type, Type[] more) {
            var types = new Type[more.Length + 1];
            types[0] = type;
            more.CopyTo(types, 1);
            return Scene.Piece(name, parent, x, y, types);
        }

        /// <summary>An object that the prefab holds inactive.</summary>
        public static T Hidden<T>(T component) where T : Component {
            component.gameObject.SetActive(false);
            return component;
        }

        public static GameObject Hidden(GameObject obj) {
            obj.SetActive(false);
            return obj;
        }

        /// <summary>A button on a world object, whose click calls what the scene file wires to it.</summary>
        public static void OnClick(Component target, UnityEngine.Events.UnityAction call) {
            target.gameObject.AddComponent<UnityEngine.UI.Button>().onClick.AddPersistentListener(call);
        }

        /// <summary>A KeyboardLoader with the keyboard prefab: keys Key0-Key9, KeyErase, KeyClose and a Display.</summary>
        public KeyboardLoader Keyboard(string code) {
            var keyboard = Scene.Piece("Keyboard", Scene.Prefabs, 0f, 0f, typeof(KeyboardController)).GetComponent<KeyboardController>();
            keyboard.textMesh = Scene.Obj("Display", keyboard.transform, typeof(TextMesh)).GetComponent<TextMesh>();
            foreach (var key in "0123456789cx") {
                var name = key == 'c' ? "KeyErase" : key == 'x' ? "KeyClose" : "Key" + key;
                var button = Scene.Piece(name, keyboard.transform, (key % 4) * 0.8f - 1.2f, (key % 3) * 0.8f - 1f, typeof(KeyboardButton)).GetComponent<KeyboardButton>();
                button.controller = keyboard;
                button.chr = key.ToString();
            }
            var loader = Scene.Obj("KeyboardLoader", Level.transform, typeof(KeyboardLoader)).GetComponent<KeyboardLoader>();
            loader.prefab = keyboard.gameObject;
            loader.validPassword = code;
            return loader;
        }

        /// <summary>Registers the layout at its level's path and loads it as the game does; the gates are tapped open.</summary>
        public void Load() {
            Runner.RegisterResource(string.Format("Levels/Level{0:D3}", _id), Level.gameObject);
            GameTest.Load(_id);
            Driver.Tap("Gates");
        }

        /// <summary>Drags the object by an offset from its centre; the release counts as over it when it still is.</summary>
        public static void Drag(string name, float dx, float dy, float seconds = 0.5f) {
            var target = Driver.Find(name);
            var from = target.transform.position;
            Driver.Drag(target, from, from + new Vector3(dx, dy), seconds);
        }

        /// <summary>Presses inside the object's 1x1 box, 0.4 from its centre, and drags round it from one angle to another,
        /// one drag event a frame; holds there, then releases unless another finger is to join.</summary>
        public static void Spin(string name, float from, float to, float seconds, float hold = 0f, int finger = 0, bool release = true) {
            var target = Driver.Find(name);
            var centre = target.transform.position;
            System.Func<float, Vector3> at = angle => centre + 0.4f * new Vector3(Mathf.Cos(angle * Mathf.Deg2Rad), Mathf.Sin(angle * Mathf.Deg2Rad));
            Driver.Press(target, at(from), finger);
            var frames = Mathf.RoundToInt(seconds / Time.frameStep);
            for (var frame = 1; frame <= frames; frame++) {
                Runner.PointerDrag(Driver.ScreenPoint(at(from + (to - from) * frame / frames)), finger);
                Runner.Frame();
            }
            Driver.Wait(hold);
            if (release) {
                Driver.Release(at(to), false, finger);
                Driver.Settle();
            }
        }

        /// <summary>Types a code on the level's keyboard.</summary>
        public static void Type(string code) {
            foreach (var key in code) {
                GameTest.Tap("Key" + key);
            }
        }

        /// <summary>The live copy of an object of the loaded level.</summary>
        public static T Live<T>(string name) {
            return Driver.Find(name).GetComponent<T>();
        }
    }
}
