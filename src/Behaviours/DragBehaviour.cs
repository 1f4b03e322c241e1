/*
 * Lets a pointer drag dragTarget, which defaults to this object's own transform. Pointer down
 * records the world tap point and the target's starting local position. Each drag event updates
 * the current world point, and Update moves the target by the difference, per axis, clamped to the
 * limits. Subclasses react through four virtual hooks, and GetHorizontalPosition and
 * GetVerticalPosition report which third of the limits the target is in.
 */
namespace Game.Behaviours {
    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// Pointer events reach a sprite only through its 2D collider, so one is required.
    /// </summary>
    [RequireComponent(typeof(Collider2D))]
    public class DragBehaviour : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

        public Transform dragTarget;
        public Direction dragDirection;
        public Vector2 horizontalLimits;
        public Vector2 verticalLimits;

        protected Vector3 _tapPosition;
        protected Vector3 _dragPosition;

        private Vector3 _startPosition;
        private bool _dragging;

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) {
            if (dragTarget == null) {
                dragTarget = transform;
            }
            _tapPosition = GetWorldPosition(eventData.position);
            _dragPosition = _tapPosition;
            // This hook runs before _startPosition is read, so a subclass that moves or replaces
            // dragTarget here has its new position used as the start.
            OnPointerDownEvent();
            // Checked again because the hook above may set dragTarget to null.
            if (dragTarget != null) {
                _startPosition = dragTarget.localPosition;
            }
            _dragging = true;
            OnPointerDownLateEvent();
        }
        void IDragHandler.OnDrag(PointerEventData eventData) {
            _dragPosition = GetWorldPosition(eventData.position);
            OnDragEvent();
        }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) {
            _dragging = false;
            OnPointerUpEvent();
        }

        public virtual void OnPointerDownEvent() {}
        public virtual void OnPointerDownLateEvent() {}
        public virtual void OnDragEvent() {}
        public virtual void OnPointerUpEvent() {}

        public override void Update() {
            if (_dragging && dragTarget != null) {
                var parent = dragTarget.parent;
                // The offset is taken in the parent's local space. Under a parent scaled by 2, a
                // world move of 1 moves localPosition by 0.5.
                var from = parent != null ? parent.InverseTransformPoint(_tapPosition) : _tapPosition;
                var to = parent != null ? parent.InverseTransformPoint(_dragPosition) : _dragPosition;
                var position = dragTarget.localPosition;
                // Direction.None passes both checks, so it moves both axes.
                if (dragDirection != Direction.Vertical) {
                    // For example, with a start x of 0, a tap at x 1 and a drag to x 1.5, the
                    // target goes to 0.5, which limits of (-0.3, 0.3) clamp to 0.3.
                    position.x = Limit(_startPosition.x + to.x - from.x, horizontalLimits);
                }
                if (dragDirection != Direction.Horizontal) {
                    position.y = Limit(_startPosition.y + to.y - from.y, verticalLimits);
                }
                dragTarget.localPosition = position;
            }
        }

        public Position GetHorizontalPosition() {
            // For example, limits of (-0.3, 0.3) give a third of 0.2. Then x at or below -0.1 is
            // Left, x at or above 0.1 is Right, and anything between is Middle.
            var third = (horizontalLimits.y - horizontalLimits.x) / 3f;
            var x = GetTarget().localPosition.x;
            if (x <= horizontalLimits.x + third) {
                return Position.Left;
            }
            return x >= horizontalLimits.y - third ? Position.Right : Position.Middle;
        }
        public Position GetVerticalPosition() {
            var third = (verticalLimits.y - verticalLimits.x) / 3f;
            var y = GetTarget().localPosition.y;
            if (y <= verticalLimits.x + third) {
                return Position.Bottom;
            }
            return y >= verticalLimits.y - third ? Position.Top : Position.Middle;
        }

        private Transform GetTarget() {
            // Unlike the pointer handlers, this does not assign dragTarget; it only reads the
            // fallback.
            return dragTarget != null ? dragTarget : transform;
        }
        private Vector3 GetWorldPosition(Vector2 screenPosition) {
            var position = Camera.main.ScreenToWorldPoint(screenPosition);
            // z is zeroed so that taps and drags compare on the z 0 plane.
            position.z = 0f;
            return position;
        }
        // Limits clamp the axis once they are set (not both zero, the lowest not above the highest); equal limits pin it.
        private float Limit(float value, Vector2 limits) {
            return (limits.x != 0f || limits.y != 0f) && limits.x <= limits.y ? Mathf.Clamp(value, limits.x, limits.y) : value;
        }

        public enum Direction {
            None, Horizontal, Vertical
        }

        public enum Position {
            Left, Middle, Right, Bottom, Top
        }
    }
}
