/*
 * A curtain drawn aside by dragging. Pointer down records the starting scale and the world tap
 * point. Each drag sets the x scale to that start plus the horizontal pointer travel, mirrored
 * when flip is set and clamped to 0.4–1. Reaching 0.5 or below locks the curtain open: input and
 * collider go off and it tweens to 0.3. The door reads that opened state through the collider. The
 * cloth sound's speed follows how fast the scale changes.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level007 {
    public class Level007Curtain : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
        /// <summary>
        /// With flip set, dragging right shrinks the curtain; without it, dragging left shrinks it.
        /// </summary>
        public bool flip;
        private Vector3 _tapPosition;
        private Vector3 _initialPosition;
        private Vector3 _initialScale;
        private Vector3 _previousPosition;
        private Camera _camera;
        private Transform _transform;
        private Collider2D _collider;
        private AudioManager.SoundController _dragSoundController;

        private void Start () {
            _camera = Camera.main;
            _transform = transform;
            _collider = GetComponent<Collider2D> ();
            _dragSoundController = AudioManager.Instance.PerformSoundController ("Cloth");
            _dragSoundController.SetPlayOnMove (true);
        }

        private void OnDisable () {
            // Disabling happens when the curtain opens, so this stops the cloth sound at that
            // moment.
            _dragSoundController.SetMoveSpeed (0);
            _dragSoundController.ResetOnMoveComplete ();
        }

        public void OnDrag (PointerEventData eventData) {
            Vector3 currentScale = Vector3.zero;
            if (flip) {
                // Example with flip: start scale 1, tap at x = 2, pointer at x = 2.6 gives 1 + (2
                // − 2.6) = 0.4, which passes the open threshold.
                currentScale = new Vector3 (Mathf.Clamp (_initialScale.x + (_tapPosition.x - _camera.ScreenToWorldPoint (eventData.position).x), 0.4f, 1f), 1, 1);
            } else {
                currentScale = new Vector3 (Mathf.Clamp (_initialScale.x + (-_tapPosition.x + _camera.ScreenToWorldPoint (eventData.position).x), 0.4f, 1f), 1, 1);
            }
            _transform.localScale = currentScale;
            // _previousPosition holds the last scale, not a position. A scale change of 0.02 in
            // one drag step gives a sound speed of 1.0.
            var dif = Vector2.Distance (_previousPosition, _transform.localScale) * 50; // calculate speed of dragging and apply value
            _previousPosition = _transform.localScale;
            _dragSoundController.SetMoveSpeed (dif);
            // The clamp floor is 0.4, so the 0.5 threshold can be reached. Once it is, later drags
            // are ignored and the collider is off.
            if (_transform.localScale.x <= 0.5f) {
                enabled = false;
                _collider.enabled = false;
                _transform.DOScaleX (0.3f, 1f);
            }
        }

        public void OnPointerDown (PointerEventData eventData) {
            _initialScale = _transform.localScale;
            _initialPosition = _transform.position;
            _tapPosition = _camera.ScreenToWorldPoint (eventData.position);
            _previousPosition = _transform.localScale;
        }

        public void OnPointerUp (PointerEventData eventData) {
            _dragSoundController.SetMoveSpeed (0);
        }

        /// <summary>
        /// The collider is turned off in this class only when the curtain opens, so this reads as
        /// opened.
        /// </summary>
        public bool Opened () {
            return !_collider.enabled;
        }
    }
}
