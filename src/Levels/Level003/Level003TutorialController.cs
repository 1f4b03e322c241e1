/*
 * Moves the tutorial hints through pick, select and use. The pick hint shows at start, any
 * entity-picked event switches to the select hint, and any cell-select event switches to the use
 * hint. Listeners are added in OnEnable and removed in OnDisable, so the hints react only while
 * the object is active.
 */
using Game.Components;
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level003 {
    public class Level003TutorialController : MonoBehaviour {
        public Entity entity;

        private void Start () {
            UIManager.Instance.ShowTutorial ("Level003Pick");
        }

        private void OnEnable () {
            EventsManager.Instance.AddListener<EntityPickedEvent> (OnPickupEvent);
            // Events are not filtered by entity, so every pick or select of any item shows the
            // matching hint again.
            EventsManager.Instance.AddListener<SelectCellEvent> (OnSelectEvent);
        }

        private void OnDisable () {
            EventsManager.Instance.RemoveListener<EntityPickedEvent> (OnPickupEvent);
            EventsManager.Instance.RemoveListener<SelectCellEvent> (OnSelectEvent);
        }

        private void OnPickupEvent (EntityPickedEvent eventData) {
            UIManager.Instance.ShowTutorial ("Level003Select");
        }

        private void OnSelectEvent (SelectCellEvent eventData) {
            UIManager.Instance.ShowTutorial ("Level003Use");
        }
    }
}
