/*
 * Lets the player spin an object around its z axis by dragging a pointer around its pivot.
 * Pointer-down records the object's z angle and the pointer's bearing. Each drag event adds the
 * change in bearing to that start angle and can clamp the result to a range around limitZeroAngle.
 * The new angle is applied only if it passes the direction check and the 60 degree check. While
 * dragging, a sound controller follows the step size, and it is stopped on pointer-up and on
 * disable. Update plays a tick every 20 degrees turned, and subclasses react through the three
 * virtual hooks.
 */
namespace Game.Behaviours {
    using Game.Managers;
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Unity adds a Collider2D if one is missing, and the event system finds this object for
    /// pointer events by raycasting against a collider.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public abstract class RotateBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

        public Direction direction;
        public bool limitRotation;
        public float limitMin;
        public float limitMax;
        public float limitZeroAngle;
        public string onRotateSound;
        public string onTickSound;
        public bool playTickSound;

        private Camera _camera;
        private float _startAngle;
        private float _pointerDownAngle;
        private float _pointerDragAngle;
        private float _previousAngle;
        private float _lastTickAngle;
        private AudioManager.SoundController _rotateSoundController;

        void IDragHandler.OnDrag(PointerEventData eventData) {
            _pointerDragAngle = GetAngle(eventData.position);
            // The object turns by as much as the pointer's bearing has changed since pointer-down;
            // e.g. start 30, bearing 90 at press and 120 now gives 60.
            var angle = NormalizeAngle(_startAngle + _pointerDragAngle - _pointerDownAngle);
            var rotation = _transform.localRotation.eulerAngles;
            rotation.z = angle;
            if (limitRotation) {
                // Clamping changes only the applied rotation; delta and the direction checks below
                // use the unclamped angle.
                rotation.z = ClampRotation(rotation.z, limitMin, limitMax, limitZeroAngle);
            }
            // delta is the shortest signed step from the current z to the new angle, and rDelta is
            // the step since the previous drag event; both lie in [-180, 180].
            var delta = Mathf.DeltaAngle(_transform.localRotation.eulerAngles.z, angle);
            var rDelta = Mathf.DeltaAngle(_previousAngle, angle);
            // The reference is updated before the checks, so a rejected event still becomes the
            // base for the next one.
            _previousAngle = angle;

            // Clockwise accepts only steps that lower the angle and Counterclockwise only steps
            // that raise it; Any accepts both.
            switch (direction) {
                case Direction.Clockwise:
                    if (rDelta > 0 || delta > 0) {
                        return;
                    }
                    break;
                case Direction.Counterclockwise:
                    if (rDelta < 0 || delta < 0) {
                        return;
                    }
                    break;
            }
            var absDelta = Mathf.Abs(delta);
            // A single event that would turn the object by 60 degrees or more is dropped entirely.
            if (absDelta >= 60f) {
                return;
            }
            if (_rotateSoundController != null) {
                // Sound speed follows step size; e.g. a 5 degree step gives 0.5.
                _rotateSoundController.SetMoveSpeed(Mathf.Abs(delta / 10f));
            }
            _transform.localRotation = Quaternion.Euler(rotation);
            OnRotateEvent();
        }
        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            _startAngle = _transform.localRotation.eulerAngles.z;
            _pointerDownAngle = GetAngle(eventData.position);
            _previousAngle = _pointerDownAngle;
            _lastTickAngle = _transform.localRotation.eulerAngles.z;
            OnPointerDownEvent();
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            OnPointerUpEvent();
            if (_rotateSoundController != null) {
                _rotateSoundController.SetMoveSpeed(0);
            }
        }

        public override void Start() {
            base.Start();
            // GetAngle reads this camera, so drags rely on Start having run.
            _camera = Camera.main;
            // No controller is made when onRotateSound is null or empty, which is why every use
            // checks for null.
            if (onRotateSound != null && onRotateSound.Length > 0) {
                _rotateSoundController = AudioManager.Instance.PerformSoundController(onRotateSound);
                if (_rotateSoundController != null) {
                    _rotateSoundController.SetPlayOnMove(true);
                }
            }
            _lastTickAngle = _transform.localRotation.eulerAngles.z;
        }
        public override void OnDisable() {
            if (_rotateSoundController != null) {
                _rotateSoundController.SetMoveSpeed(0);
                _rotateSoundController.ResetOnMoveComplete();
            }
        }
        public virtual void OnPointerDownEvent() {}
        public virtual void OnPointerUpEvent() {}
        public virtual void OnRotateEvent() {}

        protected float NormalizeAngle(float angle) {
            // The loop lifts negative angles, and Repeat then maps the result into [0, 360).
            for (; angle < 0f; angle += 360f);
            return Mathf.Repeat(angle, 360);
        }
        /// <summary>
        /// Expresses angle as a signed offset in [-180, 180) from zeroAngle, clamps it to [min,
        /// max] and converts it back; e.g. zero 0, range [-90, 90], angle 200 becomes -160, is
        /// clamped to -90, and returns 270.
        /// </summary>
        private float ClampRotation(float angle, float min, float max, float zeroAngle = 0f) {
            zeroAngle += 180f;
            angle = NormalizeAngle(angle - zeroAngle) - 180f;
            angle = Mathf.Clamp(angle, min, max) + 180f;
            return NormalizeAngle(angle + zeroAngle);
        }
        private float GetAngle(Vector2 eventScreenPosition) {
            // Points from the pointer's world position to the object; its bearing runs from -180
            // to 180 degrees, and OnDrag uses only its change.
            var direction = (Vector2) (_transform.position - _camera.ScreenToWorldPoint(eventScreenPosition));
            var angle = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
            return angle;
        }
        /// <summary>
        /// Gives the same signed offset from limitZeroAngle that ClampRotation uses; e.g. z 350
        /// with zero 0 gives -10.
        /// </summary>
        public float GetNormalizedAngle() {
            var zeroAngle = limitZeroAngle + 180f;
            return NormalizeAngle(_transform.localRotation.eulerAngles.z - zeroAngle) - 180f;
        }

        public override void Update() {
            if (playTickSound) {
                // Ticks whenever the object has turned more than 20 degrees from where the last
                // tick played, whatever turned it.
                var delta = Mathf.DeltaAngle(_lastTickAngle, _transform.localRotation.eulerAngles.z);
                if (Mathf.Abs(delta) > 20f) {
                    _lastTickAngle = _transform.localRotation.eulerAngles.z;
                    AudioManager.Instance.PlaySound(onTickSound);
                }
            }
        }

        public enum Direction {
            Any, Clockwise, Counterclockwise
        }
    }
}
