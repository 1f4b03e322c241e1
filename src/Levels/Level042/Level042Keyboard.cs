/*
 * Clicking opens the on-screen keyboard and disables this collider, and each KeyboardHideEvent
 * enables it again. A KeyboardSuccessEvent completes the level, uses the lens entity and disables
 * this component. That triggers OnDisable, which removes both listeners.
 */
using Game.Components;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level042
{
    public class Level042Keyboard : CacheBehaviour, IPointerClickHandler
    {
        public KeyboardController keyboard;
        public Entity lensEntity;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            keyboard.Show();
            _collider2D.enabled = false;
        }

        public override void Start()
        {
            base.Start();

            // The inspector reference is replaced at start by the first KeyboardController found
            // in the scene.
            keyboard = (KeyboardController)FindObjectOfType(typeof(KeyboardController));
        }

        public override void OnEnable()
        {
            EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
            EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
        }

        public override void OnDisable()
        {
            if (EventsManager.Instance)
            {
                EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        /// <summary>
        /// Lets the player open the keyboard again once it hides.
        /// </summary>
        private void OnKeyboardHide(KeyboardHideEvent eventData)
        {
            _collider2D.enabled = true;
        }

        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData)
        {
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
            lensEntity.Use(true);
            enabled = false;
        }
    }
}
