// Stand-in for the Unity engine (UnityEngine): the player loop, the message calls, coroutines, pointer
// events and trigger overlaps. Runner is the small host-facing part that Unity itself does not expose:
// load a scene, run one frame, press a key, point at an object, register a Resources asset, unload all.
namespace UnityEngine {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;

    /// <summary>
    /// Runs a simulated player loop. Messages looks up each behaviour type's lifecycle methods by
    /// reflection once and binds them to every new behaviour. Runner keeps objects, components,
    /// coroutines and queued pointer events in static lists. Frame walks them in a fixed order:
    /// fixed steps with trigger checks, then Start, pointer events, Update, coroutines, LateUpdate
    /// and queued destroys. LoadScene holds Awake back until its build has finished. Nothing is
    /// cleared between scenes except by UnloadAll.
    /// </summary>
    internal sealed class Messages {
        private static readonly Dictionary<Type, MethodInfo[]> _methods = new Dictionary<Type, MethodInfo[]>();
        private static readonly string[] _names = {
            "Awake", "OnEnable", "Start", "Update", "LateUpdate", "FixedUpdate", "OnDisable", "OnDestroy"
        };

        public Action Awake, OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy;
        public MethodInfo OnTriggerEnter2D;

        public static Messages For(MonoBehaviour behaviour) {
            var type = behaviour.GetType();
            MethodInfo[] methods;
            if (!_methods.TryGetValue(type, out methods)) {
                methods = new MethodInfo[_names.Length + 1];
                for (var i = 0; i < _names.Length; i++) {
                    methods[i] = Find(type, _names[i], Type.EmptyTypes);
                }
                methods[_names.Length] = Find(type, "OnTriggerEnter2D", new[] { typeof(Collider2D) });
                _methods[type] = methods;
            }
            var messages = new Messages();
            var actions = new Action[_names.Length];
            for (var i = 0; i < _names.Length; i++) {
                if (methods[i] != null) {
                    actions[i] = (Action) Delegate.CreateDelegate(typeof(Action), behaviour, methods[i]);
                }
            }
            messages.Awake = actions[0];
            messages.OnEnable = actions[1];
            messages.Start = actions[2];
            messages.Update = actions[3];
            messages.LateUpdate = actions[4];
            messages.FixedUpdate = actions[5];
            messages.OnDisable = actions[6];
            messages.OnDestroy = actions[7];
            messages.OnTriggerEnter2D = methods[_names.Length];
            return messages;
        }

        // Like Unity: private methods count too, and only the most derived declaration is called.
        private static MethodInfo Find(Type type, string name, Type[] parameters) {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
                var method = t.GetMethod(name, flags, null, parameters, null);
                if (method != null) {
                    return method;
                }
            }
            return null;
        }
    }

    public static class Runner {
        private static readonly List<GameObject> _roots = new List<GameObject>();
        private static readonly List<Component> _components = new List<Component>();
        private static readonly List<MonoBehaviour> _behaviours = new List<MonoBehaviour>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly List<Object> _toDestroy = new List<Object>();
        private static readonly List<Action> _pointerEvents = new List<Action>();
        private static readonly Dictionary<string, Object> _resources = new Dictionary<string, Object>();
        private static HashSet<long> _overlaps = new HashSet<long>();
        private static bool _deferWake;
        private static double _fixedAccumulator;
        private static readonly Dictionary<int, Pointer> _pointers = new Dictionary<int, Pointer>();

        private sealed class Pointer {
            public GameObject target;
            public GameObject pressed;
            public GameObject dragged;
            public PointerEventData data;
        }

        /// <summary>Exceptions that the game's code threw; Unity logs them and goes on, and so does this loop.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        public static bool QuitRequested { get; internal set; }

        public static int CoroutineCount {
            get {
                var count = 0;
                foreach (var coroutine in _coroutines) {
                    if (!coroutine._done) {
                        count++;
                    }
                }
                return count;
            }
        }

        public static IReadOnlyList<GameObject> Roots { get { return _roots; } }

        /// <summary>Builds a scene as Unity loads one: every object is there before any of them wakes.</summary>
        public static void LoadScene(Action build) {
            _deferWake = true;
            try {
                build();
            } finally {
                _deferWake = false;
            }
            foreach (var root in _roots.ToArray()) {
                WakeTree(root);
            }
        }

        public static void RegisterResource(string path, Object asset) {
            _resources[path] = asset;
        }

        internal static Object LoadResource(string path) {
            Object asset;
            _resources.TryGetValue(path, out asset);
            return asset;
        }

        public static void PressKey(KeyCode key) {
            Input._pressed.Add(key);
        }

        /// <summary>A press on the object, as the event system delivers it after its raycast hit that object;
        /// each finger has its own pointer id.</summary>
        public static void PointerDown(GameObject target, Vector2 screenPosition, int pointerId = 0) {
            _pointerEvents.Add(() => {
                _pointers.Remove(pointerId);
                if (!Hittable(target) || !Raycast(target, screenPosition)) {
                    return;
                }
                var pointer = new Pointer { target = target, data = new PointerEventData { position = screenPosition } };
                pointer.pressed = FindHandler<IPointerDownHandler>(target) ?? FindHandler<IPointerClickHandler>(target);
                pointer.dragged = FindHandler<IDragHandler>(target);
                _pointers[pointerId] = pointer;
                Execute<IPointerDownHandler>(pointer.pressed, handler => handler.OnPointerDown(pointer.data));
            });
        }

        public static void PointerDrag(Vector2 screenPosition, int pointerId = 0) {
            _pointerEvents.Add(() => {
                Pointer pointer;
                if (_pointers.TryGetValue(pointerId, out pointer)) {
                    pointer.data.position = screenPosition;
                    Execute<IDragHandler>(pointer.dragged, handler => handler.OnDrag(pointer.data));
                }
            });
        }

        /// <summary>Ends the press; a click follows only when the pointer is released over the pressed object.</summary>
        public static void PointerUp(Vector2 screenPosition, bool overTarget, int pointerId = 0) {
            _pointerEvents.Add(() => {
                Pointer pointer;
                if (!_pointers.TryGetValue(pointerId, out pointer)) {
                    return;
                }
                _pointers.Remove(pointerId);
                pointer.data.position = screenPosition;
                Execute<IPointerUpHandler>(pointer.pressed, handler => handler.OnPointerUp(pointer.data));
                // Whether the release is over the object comes from the overTarget argument, not
                // from a raycast at screenPosition as in Unity's event system.
                if (overTarget && Hittable(pointer.target) && pointer.pressed != null && FindHandler<IPointerClickHandler>(pointer.target) == pointer.pressed) {
                    Execute<IPointerClickHandler>(pointer.pressed, handler => handler.OnPointerClick(pointer.data));
                }
            });
        }

        public static bool Hittable(GameObject target) {
            if (!target || !target.activeInHierarchy) {
                return false;
            }
            foreach (var component in target._components) {
                if (component is Collider2D collider && collider.enabled) {
                    return true;
                }
                if (component is Graphic graphic && graphic.enabled) {
                    return true;
                }
            }
            return false;
        }

        // The 2D raycast finds a world object only where the point lies on the screen and inside its collider.
        private static bool Raycast(GameObject target, Vector2 screenPosition) {
            var collider = target.GetComponent<Collider2D>();
            if (collider == null || !collider.enabled) {
                return true;
            }
            return screenPosition.x >= 0f && screenPosition.x <= Screen.width && screenPosition.y >= 0f && screenPosition.y <= Screen.height
                && collider.OverlapPoint(Camera.main.ScreenToWorldPoint(screenPosition));
        }

        private static GameObject FindHandler<T>(GameObject target) {
            for (var t = target.transform; t != null; t = t._parent) {
                foreach (var component in t._gameObject._components) {
                    if (component is T && Receives(component)) {
                        return t._gameObject;
                    }
                }
            }
            return null;
        }

        private static bool Receives(Component component) {
            var behaviour = component as Behaviour;
            return behaviour != null ? behaviour.isActiveAndEnabled : !component._destroyed && component.gameObject.activeInHierarchy;
        }

        private static void Execute<T>(GameObject target, Action<T> call) {
            if (target == null) {
                return;
            }
            foreach (var component in target._components.ToArray()) {
                if (component is T handler && Receives(component)) {
                    Call(() => call(handler));
                }
            }
        }

        /// <summary>One frame of the player loop at the fixed frame step.</summary>
        public static void Frame() {
            Time._frameCount++;
            Time._deltaTime = Time.frameStep;
            Time._time += Time.frameStep;

            _fixedAccumulator += Time.frameStep;
            while (_fixedAccumulator >= Time.fixedDeltaTime - 1e-9) {
                _fixedAccumulator -= Time.fixedDeltaTime;
                Time._inFixedStep = true;
                // Behaviours whose Start has not run are skipped here and started after the fixed
                // steps, so a new behaviour gets its first FixedUpdate one frame later than in
                // Unity, which calls Start before that frame's FixedUpdate.
                foreach (var behaviour in _behaviours.ToArray()) {
                    if (behaviour._live && behaviour._started) {
                        Call(behaviour._messages.FixedUpdate);
                    }
                }
                Time._inFixedStep = false;
                CheckTriggers();
            }

            foreach (var behaviour in _pendingStart.ToArray()) {
                if (behaviour._destroyed) {
                    _pendingStart.Remove(behaviour);
                } else if (behaviour._live) {
                    _pendingStart.Remove(behaviour);
                    behaviour._started = true;
                    Call(behaviour._messages.Start);
                }
            }

            var events = _pointerEvents.ToArray();
            _pointerEvents.Clear();
            foreach (var pointerEvent in events) {
                pointerEvent();
            }

            foreach (var behaviour in _behaviours.ToArray()) {
                if (behaviour._live && behaviour._started) {
                    Call(behaviour._messages.Update);
                }
            }

            foreach (var coroutine in _coroutines.ToArray()) {
                if (!coroutine._done && (!coroutine._owner || !coroutine._owner.gameObject.activeInHierarchy)) {
                    coroutine._done = true;
                }
                if (!coroutine._done && coroutine._stepFrame < Time._frameCount && Ready(coroutine)) {
                    Step(coroutine);
                }
            }
            _coroutines.RemoveAll(coroutine => coroutine._done);

            foreach (var behaviour in _behaviours.ToArray()) {
                if (behaviour._live && behaviour._started) {
                    Call(behaviour._messages.LateUpdate);
                }
            }

            var doomed = _toDestroy.ToArray();
            _toDestroy.Clear();
            foreach (var obj in doomed) {
                DestroyNow(obj);
            }
            Input._pressed.Clear();
        }

        /// <summary>Destroys every object, stops every coroutine and resets time, input and PlayerPrefs' cache.</summary>
        public static void UnloadAll() {
            foreach (var root in _roots.ToArray()) {
                DestroyNow(root);
            }
            _roots.Clear();
            _components.Clear();
            _behaviours.Clear();
            _pendingStart.Clear();
            _coroutines.Clear();
            _toDestroy.Clear();
            _pointerEvents.Clear();
            _resources.Clear();
            _overlaps.Clear();
            _pointers.Clear();
            _fixedAccumulator = 0;
            Time._time = 0;
            Time._frameCount = 0;
            Input._pressed.Clear();
            PlayerPrefs.Reset();
            QuitRequested = false;
            Exceptions.Clear();
        }

        internal static void Call(Action action) {
            if (action == null) {
                return;
            }
            try {
                action();
            } catch (Exception e) {
                if (e is TargetInvocationException && e.InnerException != null) {
                    e = e.InnerException;
                }
                Exceptions.Add(e);
                Debug.LogException(e);
            }
        }

        internal static void AddRoot(GameObject obj) {
            _roots.Add(obj);
        }

        internal static void RemoveRoot(GameObject obj) {
            _roots.Remove(obj);
        }

        internal static IEnumerable<GameObject> All() {
            var stack = new Stack<Transform>();
            for (var i = _roots.Count - 1; i >= 0; i--) {
                stack.Push(_roots[i].transform);
            }
            while (stack.Count > 0) {
                var t = stack.Pop();
                yield return t._gameObject;
                for (var i = t._children.Count - 1; i >= 0; i--) {
                    stack.Push(t._children[i]);
                }
            }
        }

        internal static Component[] Components() {
            return _components.ToArray();
        }

        internal static void ComponentAdded(Component component) {
            _components.Add(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null) {
                behaviour._messages = Messages.For(behaviour);
                _behaviours.Add(behaviour);
                if (!_deferWake && component.gameObject.activeInHierarchy) {
                    Wake(behaviour);
                }
            }
        }

        internal static void EnabledChanged(Behaviour behaviour) {
            var mono = behaviour as MonoBehaviour;
            if (mono != null && !_deferWake) {
                Refresh(mono);
            }
        }

        internal static void HierarchyChanged(GameObject obj, bool wasActive) {
            var active = obj.activeInHierarchy;
            if (_deferWake || wasActive == active) {
                return;
            }
            if (active) {
                WakeTree(obj);
            } else {
                SleepTree(obj);
            }
        }

        // Parents wake before their children; an object that went inactive meanwhile is skipped.
        private static void WakeTree(GameObject obj) {
            if (!obj.activeInHierarchy) {
                return;
            }
            foreach (var component in obj._components.ToArray()) {
                if (!obj.activeInHierarchy) {
                    return;
                }
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour._destroyed) {
                    Wake(behaviour);
                }
            }
            foreach (var child in obj._transform._children.ToArray()) {
                WakeTree(child._gameObject);
            }
        }

        private static void SleepTree(GameObject obj) {
            foreach (var component in obj._components.ToArray()) {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null) {
                    Refresh(behaviour);
                    foreach (var coroutine in _coroutines) {
                        if (coroutine._owner == behaviour) {
                            coroutine._done = true;
                        }
                    }
                }
            }
            foreach (var child in obj._transform._children.ToArray()) {
                SleepTree(child._gameObject);
            }
        }

        private static void Wake(MonoBehaviour behaviour) {
            if (!behaviour._awoken) {
                behaviour._awoken = true;
                _pendingStart.Add(behaviour);
                Call(behaviour._messages.Awake);
            }
            Refresh(behaviour);
        }

        private static void Refresh(MonoBehaviour behaviour) {
            var live = behaviour._awoken && behaviour.enabled && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy;
            if (live != behaviour._live) {
                behaviour._live = live;
                Call(live ? behaviour._messages.OnEnable : behaviour._messages.OnDisable);
            }
        }

        internal static void Destroy(Object obj) {
            if (obj) {
                _toDestroy.Add(obj);
            }
        }

        private static void DestroyNow(Object obj) {
            if (!obj) {
                return;
            }
            var gameObject = obj as GameObject;
            if (gameObject == null) {
                DestroyComponent((Component) obj);
                return;
            }
            var tree = new List<GameObject>();
            Collect(gameObject, tree);
            foreach (var member in tree) {
                foreach (var component in member._components.ToArray()) {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour._live) {
                        behaviour._live = false;
                        Call(behaviour._messages.OnDisable);
                    }
                }
            }
            foreach (var member in tree) {
                foreach (var component in member._components.ToArray()) {
                    var behaviour = component as MonoBehaviour;
                    if (behaviour != null && behaviour._awoken) {
                        Call(behaviour._messages.OnDestroy);
                    }
                }
            }
            var parent = gameObject._transform._parent;
            if (parent == null) {
                _roots.Remove(gameObject);
            } else {
                parent._children.Remove(gameObject._transform);
            }
            foreach (var member in tree) {
                member._destroyed = true;
                foreach (var component in member._components) {
                    Forget(component);
                }
            }
        }

        private static void DestroyComponent(Component component) {
            var behaviour = component as MonoBehaviour;
            if (behaviour != null) {
                if (behaviour._live) {
                    behaviour._live = false;
                    Call(behaviour._messages.OnDisable);
                }
                if (behaviour._awoken) {
                    Call(behaviour._messages.OnDestroy);
                }
            }
            component._gameObject._components.Remove(component);
            Forget(component);
        }

        private static void Forget(Component component) {
            component._destroyed = true;
            _components.Remove(component);
            var behaviour = component as MonoBehaviour;
            if (behaviour != null) {
                _behaviours.Remove(behaviour);
                foreach (var coroutine in _coroutines) {
                    if (coroutine._owner == behaviour) {
                        coroutine._done = true;
                    }
                }
            }
        }

        private static void Collect(GameObject obj, List<GameObject> tree) {
            tree.Add(obj);
            foreach (var child in obj._transform._children) {
                Collect(child._gameObject, tree);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, System.Collections.IEnumerator routine) {
            var coroutine = new Coroutine { _owner = owner, _routine = routine };
            // An inactive owner still gets a finished Coroutine back, unlike Unity, which logs the
            // same error but returns null.
            if (!owner.gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                coroutine._done = true;
                return coroutine;
            }
            _coroutines.Add(coroutine);
            Step(coroutine);
            return coroutine;
        }

        private static void Step(Coroutine coroutine) {
            var more = false;
            Call(() => more = coroutine._routine.MoveNext());
            if (!more) {
                coroutine._done = true;
                return;
            }
            coroutine._stepFrame = Time._frameCount;
            coroutine._waiting = coroutine._routine.Current;
            var wait = coroutine._waiting as WaitForSeconds;
            if (wait != null) {
                coroutine._resumeAt = Time.time + wait._seconds;
            }
        }

        private static bool Ready(Coroutine coroutine) {
            if (coroutine._waiting is WaitForSeconds) {
                return Time.time >= coroutine._resumeAt - 1e-4f;
            }
            var operation = coroutine._waiting as AsyncOperation;
            return operation == null || operation.isDone;
        }

        // A trigger pair reports its first frame of overlap to both objects, as Unity's 2D physics does.
        private static void CheckTriggers() {
            var colliders = new List<Collider2D>();
            foreach (var component in _components) {
                var collider = component as Collider2D;
                if (collider != null && collider.enabled && collider.gameObject.activeInHierarchy) {
                    colliders.Add(collider);
                }
            }
            var overlaps = new HashSet<long>();
            for (var i = 0; i < colliders.Count; i++) {
                for (var j = i + 1; j < colliders.Count; j++) {
                    Collider2D a = colliders[i], b = colliders[j];
                    // Only the first frame of overlap is reported, through OnTriggerEnter2D, and
                    // no Rigidbody2D is needed. Unity also sends OnTriggerStay2D and
                    // OnTriggerExit2D, and reports trigger contacts only when one of the two
                    // objects has a Rigidbody2D.
                    if ((!a.isTrigger && !b.isTrigger) || !a.Overlaps(b)) {
                        continue;
                    }
                    var key = ((long) Math.Min(a._id, b._id) << 32) | (uint) Math.Max(a._id, b._id);
                    overlaps.Add(key);
                    if (!_overlaps.Contains(key)) {
                        SendTrigger(a, b);
                        SendTrigger(b, a);
                    }
                }
            }
            _overlaps = overlaps;
        }

        private static void SendTrigger(Collider2D self, Collider2D other) {
            foreach (var component in self.gameObject._components.ToArray()) {
                var behaviour = component as MonoBehaviour;
                if (behaviour != null && !behaviour._destroyed && behaviour._messages.OnTriggerEnter2D != null) {
                    Call(() => behaviour._messages.OnTriggerEnter2D.Invoke(behaviour, new object[] { other }));
                }
            }
        }
    }
}
