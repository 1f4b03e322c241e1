/*
 * A drawer that slides to openedPosition on click, revealing the lens entity. When EventsManager
 * reports that lens was picked up, the drawer slides back to closedPosition. The click disables
 * the collider and nothing here enables it again, so the drawer opens once.
 */
using Game.Components;
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level042
{
    public class Level042Box : MonoBehaviour, IPointerClickHandler
    {
        public float closedPosition;
        public float openedPosition;

        public Entity lensEntity;

        private Transform _transform;
        private Collider2D _collider;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            lensEntity.gameObject.SetActive(true);
            _transform.DOLocalMoveX(openedPosition, 0.3f);
            _collider.enabled = false;
            AudioManager.Instance.PlaySound("Table");
        }

        private void Start()
        {
            _transform = transform;
            _collider = GetComponent<Collider2D>();
        }

        private void OnEnable()
        {
            // Listens only while enabled. Removal is skipped when EventsManager.Instance is null.
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnLensPickUp);
        }

        private void OnDisable()
        {
            if (EventsManager.Instance != null)
                EventsManager.Instance.RemoveListener<PickupEntityEvent>(OnLensPickUp);
        }

        private void OnLensPickUp(PickupEntityEvent eventData)
        {
            // Pickups of any other entity are ignored.
            if (eventData.entity.Equals(lensEntity))
            {
                _transform.DOLocalMoveX(closedPosition, 0.3f);
            }
        }
    }
}
