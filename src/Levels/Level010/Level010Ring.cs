/*
 * A pull ring whose handle follows a vertical drag. The handle moves by the pointer's vertical
 * world offset from the tap point, clamped to moveBorder. Update flags when the handle is within
 * 0.1 of the lower border, calling the controller once each time it enters. Release tweens the
 * handle up to moveBorder.y, waiting 0.2 s first when it was in the zone. The drag sound's speed
 * follows how far the handle moves each frame.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level010 {
    public class Level010Ring : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
        public Transform handleTransform;
        /// <summary>
        /// x is the lower limit and y the upper, as both the clamp and the zone test read them.
        /// </summary>
        public Vector2 moveBorder;
        public Level010Controller controller;
        private Vector3 _tapPosition;
        private Vector3 _initialPosition;
        private Vector3 _defaultPosition;
        private Vector3 _previousPosition;
        private Camera _camera;
        private Collider2D _collider;

        private bool _inRequiredZone;
        public string onDragSound;
        private Game.Managers.AudioManager.SoundController _dragSoundController;
        private void Start () {
            _camera = Camera.main;
            _collider = GetComponent<Collider2D> ();
            _defaultPosition = handleTransform.localPosition;
            _dragSoundController = Managers.AudioManager.Instance.PerformSoundController (onDragSound);
            _dragSoundController.SetPlayOnMove (true);
        }

        private void OnDisable () {
            _dragSoundController.SetMoveSpeed (0);
            _dragSoundController.ResetOnMoveComplete ();

        }

        public void OnDrag (PointerEventData eventData) {
            // Adds the pointer's world travel since the tap to the press position; only y is kept,
            // and x and z stay fixed.
            var currentPosition = _initialPosition + _camera.ScreenToWorldPoint (eventData.position) - _tapPosition;
            currentPosition.x = _initialPosition.x;
            currentPosition.z = _initialPosition.z;
            currentPosition.y = Mathf.Clamp (currentPosition.y, moveBorder.x, moveBorder.y);
            handleTransform.localPosition = currentPosition;
        }

        private void Update () {
            // With moveBorder.x = -1, any height at or below -0.9 counts as turned on.
            if (handleTransform.localPosition.y <= moveBorder.x + 0.1f) {
                if (!_inRequiredZone) {
                    _inRequiredZone = true;
                    controller.CheckPuzzle ();
                }
            } else if (_inRequiredZone) {
                _inRequiredZone = false;
            }
            // Runs every frame, not just while dragging, so the spring-back also makes sound.
            // Moving 0.05 units in a frame gives a speed of 1.0.
            var speed = Vector2.Distance (_previousPosition, handleTransform.position) * 20;
            _previousPosition = handleTransform.position;
            _dragSoundController.SetMoveSpeed (speed);
        }

        public void OnPointerDown (PointerEventData eventData) {
            _initialPosition = handleTransform.localPosition;
            _tapPosition = _camera.ScreenToWorldPoint (eventData.position);
            // Cancels the return tween so the handle follows the finger straight away.
            DOTween.Kill (handleTransform);
            _previousPosition = handleTransform.position;
        }

        public void OnPointerUp (PointerEventData eventData) {
            // Time scales with distance below the default position: pulled 2 units down gives 0.4
            // s. The tween targets moveBorder.y, not the default position.
            var time = (_defaultPosition.y - handleTransform.localPosition.y) * 0.2f;
            var delay = 0f;
            if (_inRequiredZone) {
                // The ring rests at the bottom for 0.2 s before springing back; the controller
                // check has already run on entry.
                delay = 0.2f;
            }
            handleTransform.DOLocalMoveY (moveBorder.y, time)
                .SetDelay (delay);
        }

        public bool IsTurnedOn () {
            return _inRequiredZone;
        }

        /// <summary>
        /// Turning the component off stops Update, so the zone flag freezes, and OnDisable silences
        /// the drag sound.
        /// </summary>
        public void Disable () {
            _collider.enabled = false;
            enabled = false;
        }
    }
}
