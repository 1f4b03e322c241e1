// Stand-in for the Unity engine (UnityEngine): objects, game objects and components.
namespace UnityEngine {
    using System;
    using System.Collections;
    using System.Collections.Generic;

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute {}

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute {}

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        /// <summary>
        /// The type is discarded and AddComponent never reads this attribute, so no required
        /// component is added here, while Unity adds it along with the component that asks for it.
        /// </summary>
        public RequireComponent(Type type) {}
    }

    public class Object {
        private static int _nextId;
        internal readonly int _id = ++_nextId;
        internal bool _destroyed;
        private string _name = "";

        public virtual string name { get { return _name; } set { _name = value; } }

        public static implicit operator bool(Object obj) {
            return !ReferenceEquals(obj, null) && !obj._destroyed;
        }

        public static bool operator ==(Object a, Object b) {
            bool aliveA = a, aliveB = b;
            if (!aliveA || !aliveB) {
                return aliveA == aliveB;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public override bool Equals(object other) {
            var obj = other as Object;
            if (other != null && obj == null) {
                return false;
            }
            return this == obj;
        }

        public override int GetHashCode() {
            return _id;
        }

        public override string ToString() {
            return name + " (" + GetType().Name + ")";
        }

        public static Object Instantiate(Object original) {
            return Cloner.Instantiate(original, null, true);
        }

        public static T Instantiate<T>(T original) where T : Object {
            return (T) Cloner.Instantiate(original, null, true);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object {
            return (T) Cloner.Instantiate(original, parent, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object {
            return (T) Cloner.Instantiate(original, parent, worldPositionStays);
        }

        public static void Destroy(Object obj) {
            Runner.Destroy(obj);
        }

        public static Object FindObjectOfType(Type type) {
            foreach (var component in Runner.Components()) {
                if (type.IsInstanceOfType(component) && component.gameObject.activeInHierarchy) {
                    return component;
                }
            }
            return null;
        }
    }

    public sealed class GameObject : Object {
        internal readonly List<Component> _components = new List<Component>();
        internal Transform _transform;
        internal bool _activeSelf = true;

        public GameObject(string name, params Type[] components) {
            this.name = name;
            var rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
            _transform = rect ? new RectTransform() : new Transform();
            _transform._gameObject = this;
            _components.Add(_transform);
            Runner.AddRoot(this);
            foreach (var type in components) {
                if (type != typeof(RectTransform) && type != typeof(Transform)) {
                    AddComponent(type);
                }
            }
        }

        public Transform transform { get { return _transform; } }
        public bool activeSelf { get { return _activeSelf; } }

        public bool activeInHierarchy {
            get {
                for (var t = _transform; t != null; t = t._parent) {
                    if (!t._gameObject._activeSelf) {
                        return false;
                    }
                }
                return !_destroyed;
            }
        }

        public void SetActive(bool value) {
            if (_activeSelf == value) {
                return;
            }
            var was = activeInHierarchy;
            _activeSelf = value;
            Runner.HierarchyChanged(this, was);
        }

        public Component AddComponent(Type type) {
            var component = (Component) Activator.CreateInstance(type, true);
            component._gameObject = this;
            Cloner.FillDefaults(component, 0);
            _components.Add(component);
            Runner.ComponentAdded(component);
            return component;
        }

        public T AddComponent<T>() where T : Component {
            return (T) AddComponent(typeof(T));
        }

        public Component GetComponent(Type type) {
            foreach (var component in _components) {
                if (type.IsInstanceOfType(component) && !component._destroyed) {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>() {
            return (T) (object) GetComponent(typeof(T));
        }

        /// <summary>By name, or by a path "A/B" that names B under a parent A.</summary>
        public static GameObject Find(string name) {
            var keys = name.Split('/');
            foreach (var obj in Runner.All()) {
                var i = keys.Length - 1;
                for (var t = obj.transform; i >= 0 && t != null && t.name == keys[i]; t = t.parent) {
                    i--;
                }
                if (i < 0 && obj.activeInHierarchy) {
                    return obj;
                }
            }
            return null;
        }
    }

    public class Component : Object {
        internal GameObject _gameObject;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return _gameObject._transform; } }

        public override string name { get { return _gameObject.name; } set { if (_gameObject != null) { _gameObject.name = value; } } }

        public T GetComponent<T>() {
            return _gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component {
        [SerializeField]
        private bool m_Enabled = true;

        public bool enabled {
            get { return m_Enabled; }
            set {
                if (m_Enabled != value) {
                    m_Enabled = value;
                    Runner.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled { get { return m_Enabled && !_destroyed && _gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour {
        internal bool _awoken;
        internal bool _started;
        internal bool _live;
        internal Messages _messages;

        public Coroutine StartCoroutine(IEnumerator routine) {
            return Runner.StartCoroutine(this, routine);
        }
    }

    public class YieldInstruction {}

    public sealed class Coroutine : YieldInstruction {
        internal MonoBehaviour _owner;
        internal IEnumerator _routine;
        internal object _waiting;
        internal float _resumeAt;
        internal int _stepFrame;
        internal bool _done;
    }

    public sealed class WaitForSeconds : YieldInstruction {
        internal readonly float _seconds;

        public WaitForSeconds(float seconds) {
            _seconds = seconds;
        }
    }
}
