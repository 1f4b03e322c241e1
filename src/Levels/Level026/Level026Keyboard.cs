/*
 * Opens the scene's on-screen keyboard when clicked and reacts to its events: this object's
 * collider stays off while the keyboard is open and returns on a hide event, while a success event
 * completes the level and slides the display up to y 8.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;
using Game.Components;


namespace Game.Levels.Level026
{
    public class Level026Keyboard : CacheBehaviour, IPointerClickHandler
    {
        public KeyboardController keyboard;
        public Transform displayTransform;



        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            keyboard.Show();
            _collider2D.enabled = false;
        }


        public override void Start()
        {
            base.Start();
            // Looks the keyboard up in the scene, replacing any reference set in the inspector.
            keyboard = (KeyboardController)FindObjectOfType(typeof(KeyboardController));
        }


        public override void OnEnable()
        {
            EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
            EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
        }


        /// <summary>
        /// Skips removal when the events manager no longer exists.
        /// </summary>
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
            _collider2D.enabled = true;
        }


        private void OnKeyboardSuccess(KeyboardSuccessEvent eventData)
        {
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
            // Disabling the component also runs OnDisable, so no further keyboard events reach it.
            enabled = false;

            displayTransform.DOLocalMoveY(8, 1);
        }
    }
}
