/*
 * Lets the player swing a lever by dragging around its pivot. Each drag frame turns the pointer's
 * offset from the pivot into an angle, clamps it to the inspector limits and rotates the lever.
 * Once the quaternion z component passes 0.6, further drags are ignored and the lever tweens back
 * to zero, completing the level when that tween starts. Releasing before that springs the lever
 * back with its collider off until the return ends. A drag sound follows the per-frame change in
 * angle, so pointer down has to seed the previous angle first.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level003 {
    public class Level003Handle : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
        /// <summary>
        /// Degrees: x is the upper bound and y the lower bound, matching the Clamp(angle, y, x)
        /// call in OnDrag.
        /// </summary>
        public Vector2 edgesAngles;

        private Camera _camera;
        private Transform _transform;
        private Collider2D _collider;

        private bool _activated;
        private float _dragSpeed;
        private float _prevAngle;
        private AudioManager.SoundController _dragSoundController;

        private void Start () {
            _camera = Camera.main;
            _transform = transform;
            _collider = GetComponent<Collider2D> ();
            _activated = false;
            _dragSoundController = AudioManager.Instance.PerformSoundController ("Drag");
            _dragSoundController.SetPlayOnMove (true);
            UIManager.Instance.ShowTutorial ("Level003Drag");
        }

        public void OnDrag (PointerEventData eventData) {
            if (_activated)
                return;
            var vec = _camera.ScreenToWorldPoint (eventData.position) - _transform.position;
            // Atan2 measures from the +x axis, and subtracting 90 measures from straight up. A
            // pointer directly above the pivot gives 0 and one directly left gives 90, so the
            // result lies in (-270, 90].
            var angle = Mathf.Atan2 (vec.y, vec.x) * Mathf.Rad2Deg - 90;
            // A pointer in the lower-left quadrant gives less than -180; it is pinned to 180,
            // which the clamp then holds at the upper edge.
            if (angle < -180) {
                angle = 180;
            }
            _transform.localRotation = Quaternion.Euler (0, 0, Mathf.Clamp (angle, edgesAngles.y, edgesAngles.x));
            // This is the quaternion's z component, sin(θ/2), not degrees; 0.6 corresponds to a
            // rotation of about 73.7 degrees.
            if (_transform.localRotation.z > 0.6f) {
                _activated = true;
                // OnStart fires after the 0.5 s delay, so the door sound and level completion
                // happen as the lever begins returning, not when it arrives.
                _transform.DOLocalRotate (Vector3.zero, 2.5f, RotateMode.Fast)
                    .SetDelay (0.5f)
                    .SetEase (Ease.OutCubic)
                    .OnStart (() => {
                        AudioManager.Instance.PlaySound ("OpenDoors");
                        GameManager.Instance.CompleteLevel ();
                    });
                _dragSoundController.SetPlayOnMove (false);
            }
            // set drag sfx speed
            _dragSpeed = Mathf.Clamp01 (angle - _prevAngle);
            _dragSoundController.SetMoveSpeed (_dragSpeed);
            _prevAngle = angle;
        }

        public void OnPointerUp (PointerEventData eventData) {
            if (!_activated) {
                float angleSpeed = 1;
                // Return time grows with how far the lever is turned, using the quaternion z
                // rather than degrees: z = 0.3 gives 0.3 × 57.3 / 80 ≈ 0.21 s.
                var time = (angleSpeed / 80) * _transform.localRotation.z * Mathf.Rad2Deg;
                // With the collider off the lever can't be grabbed mid-return; the OnComplete
                // callback turns it back on.
                _collider.enabled = false;
                _transform.DOLocalRotate (Vector3.zero, time, RotateMode.Fast)
                    .OnComplete (() => {
                        _collider.enabled = true;
                    });
            }
            // The drag sound is silenced on every release, including after activation.
            _dragSoundController.SetMoveSpeed (0f);
        }

        public void OnPointerDown (PointerEventData eventData) {
            var vec = _camera.ScreenToWorldPoint (eventData.position) - _transform.position;
            // Uses the same angle formula as OnDrag, so the first drag's speed is measured from
            // the press point.
            _prevAngle = Mathf.Atan2 (vec.y, vec.x) * Mathf.Rad2Deg - 90;
        }

        // Update is called once per frame
        private void Update () {
        }
    }
}
