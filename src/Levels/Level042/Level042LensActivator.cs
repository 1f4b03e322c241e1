/*
 * Turns the lens collider on when SelectCellEvent reports the lens entity and off when
 * DeselectCellEvent reports it. Both events come from EventsManager. Listening happens only while
 * this component is enabled and EventsManager.Instance exists.
 */
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level042
{
    public class Level042LensActivator : MonoBehaviour
    {
        public Entity lensEntity;
        public Collider2D lensCollider;

        private void OnEnable()
        {
            // If the manager is absent on enable, no listeners are added and this component never
            // toggles the collider.
            if (EventsManager.Instance != null)
            {
                EventsManager.Instance.AddListener<SelectCellEvent>(OnCellSelect);
                EventsManager.Instance.AddListener<DeselectCellEvent>(OnCellDeselect);
            }
        }

        private void OnDisable()
        {
            if (EventsManager.Instance != null)
            {
                EventsManager.Instance.RemoveListener<SelectCellEvent>(OnCellSelect);
                EventsManager.Instance.RemoveListener<DeselectCellEvent>(OnCellDeselect);
            }
        }

        private void OnCellSelect(SelectCellEvent eventData)
        {
            if (eventData.entity.Equals(lensEntity))
            {
                lensCollider.enabled = true;
            }
        }

        private void OnCellDeselect(DeselectCellEvent eventData)
        {
            // A deselect may carry no entity. ReferenceEquals checks the plain reference before
            // Equals is called on it.
            if (!ReferenceEquals(eventData.entity, null))
            {
                if (eventData.entity.Equals(lensEntity))
                {
                    lensCollider.enabled = false;
                }
            }
        }
    }
}
