/*
 * One key of an on-screen keyboard: "x" hides the keyboard, "c" deletes the last character, and
 * any other chr is typed. A sound plays only when the controller accepts the input.
 */
namespace Game.Components {
    using Managers;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class KeyboardButton : MonoBehaviour, IPointerClickHandler {
        public KeyboardController controller;
        public string chr;
        private float _pitch;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            if (chr.Equals("x")) {
                controller.Hide();
                return;
            }
            if (chr.Equals("c")) {
                if (controller.RemoveChar()) {
                    AudioManager.Instance.PlaySound("KeyboardRemove", 1.0f, _pitch);
                }
                return;
            }
            if (controller.EnterChar(chr)) {
                AudioManager.Instance.PlaySound("KeyboardButton", 1.0f, _pitch);
            }
        }

        private void Awake() {
            // Each key gets its own pitch between 0.8 and 1.1, kept for its lifetime.
            _pitch = Random.Range(0.8f, 1.1f);
        }
    }
}
