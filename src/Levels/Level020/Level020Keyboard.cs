/*
 * A click opens the shared keyboard and disables this object's collider until the keyboard hides.
 * It listens through the events manager for hide and success events. On success it completes the
 * level and disables itself and the telescope collider.
 */
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level020
{
    public class Level020Keyboard : CacheBehaviour, IPointerClickHandler
    {
        public KeyboardController keyboard;
        public Collider2D telescopeCollider;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            keyboard.Show();
            _collider2D.enabled = false;
        }
        
        public override void Start()
        {
            base.Start();
            // Looks up the keyboard in the scene at Start and replaces any value set in the
            // inspector.
            keyboard = (KeyboardController) FindObjectOfType(typeof(KeyboardController));
        }

        public override void OnEnable()
        {
            // Listeners are added only if the events manager exists when this is enabled. If it
            // appears later, nothing gets registered.
            if (EventsManager.Instance)
            {
                EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }
        
        public override void OnDisable()
        {
            if (EventsManager.Instance)
            {
                EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
                EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
            }
        }

        private void OnKeyboardHide(KeyboardHideEvent eventData)
        {
            // Re-enabling the collider lets the player open the keyboard again after closing it.
            _collider2D.enabled = true;
        }
        
        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData)
        {
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
            // Disabling runs OnDisable, which removes both listeners, so success is handled only
            // once.
            enabled = false;
            telescopeCollider.enabled = false;
        }
    }   
}
