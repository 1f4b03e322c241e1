// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.Events) and for
// TextMesh Pro (TMPro): the state that the game's UI keeps, and the pointer event interfaces.
namespace UnityEngine.EventSystems {
    public class PointerEventData {
        public Vector2 position;
    }

    public interface IEventSystemHandler {}

    public interface IPointerClickHandler : IEventSystemHandler {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler {
        void OnDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.Events {
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    /// <summary>A call that the scene stores, with no argument or one static argument (an object or a bool);
    /// its target and object argument are remapped when the hierarchy is instantiated.</summary>
    [Serializable]
    public class PersistentCall {
        public UnityEngine.Object target;
        public string methodName;
        public int argumentCount;
        public UnityEngine.Object argument;
        public bool boolArgument;

        internal void Invoke() {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            // Takes the first public instance method with the right name and parameter count, and
            // a call that finds none does nothing here. Unity also matches the parameter type.
            foreach (var method in target.GetType().GetMethods(flags)) {
                var parameters = method.GetParameters();
                if (method.Name == methodName && parameters.Length == argumentCount) {
                    object value = argument;
                    if (argumentCount == 1 && parameters[0].ParameterType == typeof(bool)) {
                        value = boolArgument;
                    }
                    method.Invoke(target, argumentCount == 1 ? new[] { value } : null);
                    return;
                }
            }
        }
    }

    [Serializable]
    public class UnityEvent {
        [SerializeField]
        private List<PersistentCall> m_PersistentCalls = new List<PersistentCall>();

        /// <summary>What the scene file would hold: a call to a method of a scene object.</summary>
        public void AddPersistentListener(UnityAction call) {
            m_PersistentCalls.Add(new PersistentCall { target = (UnityEngine.Object) call.Target, methodName = call.Method.Name });
        }

        public void AddPersistentListener<T>(UnityAction<T> call, T argument) where T : UnityEngine.Object {
            m_PersistentCalls.Add(new PersistentCall { target = (UnityEngine.Object) call.Target, methodName = call.Method.Name, argumentCount = 1, argument = argument });
        }

        public void AddPersistentListener(UnityAction<bool> call, bool argument) {
            m_PersistentCalls.Add(new PersistentCall { target = (UnityEngine.Object) call.Target, methodName = call.Method.Name, argumentCount = 1, boolArgument = argument });
        }

        public void Invoke() {
            foreach (var call in m_PersistentCalls.ToArray()) {
                if (call.target) {
                    call.Invoke();
                }
            }
        }
    }
}

namespace UnityEngine.UI {
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : MonoBehaviour {
        [SerializeField]
        private Color m_Color = Color.white;

        public virtual Color color { get { return m_Color; } set { m_Color = value; } }
        public RectTransform rectTransform { get { return transform as RectTransform; } }

        protected virtual void Awake() {}
        protected virtual void OnEnable() {}
        protected virtual void Start() {}
        protected virtual void UpdateGeometry() {}
    }

    public abstract class MaskableGraphic : Graphic {}

    public class Image : MaskableGraphic {
        [SerializeField]
        private Sprite m_Sprite;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }

        public void SetNativeSize() {
            if (m_Sprite != null && rectTransform != null) {
                // Uses the sprite rect in pixels as it is. Unity divides it by the sprite's pixels
                // per unit over the canvas reference pixels per unit.
                rectTransform.sizeDelta = new Vector2(m_Sprite.rect.width, m_Sprite.rect.height);
            }
        }
    }

    public class Text : MaskableGraphic {
        [SerializeField]
        private string m_Text = "";

        public string text { get { return m_Text; } set { m_Text = value; } }
    }

    public class Toggle : MonoBehaviour {}

    public class Button : MonoBehaviour, IPointerClickHandler {
        public UnityEvent onClick = new UnityEvent();

        /// <summary>
        /// Invokes onClick for any click. Unity's Button first requires the left mouse button and a
        /// button that is active and interactable.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData) {
            onClick.Invoke();
        }
    }
}

namespace TMPro {
    using UnityEngine;
    using UnityEngine.UI;

    public class TMP_Text : MaskableGraphic {
        [SerializeField]
        private string m_text = "";

        public string text { get { return m_text; } set { m_text = value; } }
    }

    public class TextMeshProUGUI : TMP_Text {}
}
