/*
 * An aiming area for a bow, usable only while the target entity is selected: a select event turns
 * the collider on and a deselect turns it off. Pointer down shows the bow, parents the arrow to it
 * at its rest position and resets the aim. A vertical drag tilts the bow 0.1 degrees per pixel.
 * Release hides the bow, unparents the arrow and tweens it 10 units along its heading from the
 * rest position. Start caches the transforms and the arrow's starting world position used by all
 * three handlers.
 */
using DG.Tweening;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level011 {
    [RequireComponent (typeof (Collider2D))]
    public class Level011BowArea : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {
        public Entity targetEntity;
        public GameObject bow;
        public GameObject arrow;
        private Collider2D _collider;
        private Vector3 _tapPosition;
        private Vector3 _defaultArrowPosition;
        private Transform _bowTransform;
        private Transform _arrowTransform;
        private float _angle;

        void IPointerDownHandler.OnPointerDown (PointerEventData eventData) {
            DOTween.Kill (_arrowTransform);
            // While parented, the arrow turns with the bow during the drag.
            _arrowTransform.SetParent (_bowTransform);
            bow.SetActive (true);
            _tapPosition = eventData.position;
            _bowTransform.localRotation = Quaternion.Euler (0, 0, 0);
            // Puts the arrow back at its rest position after any earlier shot.
            _arrowTransform.position = _defaultArrowPosition;
            AudioManager.Instance.PlaySound ("Load");
        }

        void IPointerUpHandler.OnPointerUp (PointerEventData eventData) {
            bow.SetActive (false);
            // SetParent keeps the world rotation by default, so the arrow's local rotation under
            // the bow's parent now holds the aim.
            _arrowTransform.SetParent (_bowTransform.parent);
            // Aiming 20 degrees sends the arrow 10 units at 20 degrees from its rest position.
            var newPos = _defaultArrowPosition + (_arrowTransform.localRotation * (Vector3.right * 10));
            _arrowTransform.DOMove (newPos, 0.3f)
                .SetEase (Ease.InCirc);
            AudioManager.Instance.PlaySound ("Shot");
        }

        void IDragHandler.OnDrag (PointerEventData eventData) {
            // A drag 150 pixels above the tap gives 15 degrees counterclockwise; dragging below
            // the tap tilts the other way.
            _angle = (eventData.position.y - _tapPosition.y) * 0.1f;
            _bowTransform.localRotation = Quaternion.Euler (0, 0, _angle);
        }

        private void Start () {
            _collider = GetComponent<Collider2D> ();
            _bowTransform = bow.transform;
            _arrowTransform = arrow.transform;
            _defaultArrowPosition = _arrowTransform.position;
        }

        private void OnEnable () {
            EventsManager.Instance.AddListener<SelectCellEvent> (OnCellSelect);
            EventsManager.Instance.AddListener<DeselectCellEvent> (OnCellDeselect);
        }

        private void OnDisable () {
            // Unsubscribing is skipped when EventsManager.Instance is null.
            if (EventsManager.Instance != null) {
                EventsManager.Instance.RemoveListener<SelectCellEvent> (OnCellSelect);
                EventsManager.Instance.RemoveListener<DeselectCellEvent> (OnCellDeselect);
            }
        }

        private void OnCellSelect (SelectCellEvent eventData) {
            if (eventData.entity.Equals (targetEntity)) {
                _collider.enabled = true;
            }
        }

        private void OnCellDeselect (DeselectCellEvent eventData) {
            // A deselect with no entity is ignored.
            if (eventData.entity != null && eventData.entity.Equals (targetEntity)) {
                _collider.enabled = false;
            }
        }
    }
}
