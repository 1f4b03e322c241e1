/*
 * Counts entity-pick events and shows the combine hint when the second pick arrives. Later picks
 * push the counter past 2, so the hint isn't shown again by this class.
 */
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level009 {
    public class Level009TutorialController : MonoBehaviour {
        private int _itemsPicked;

        private void OnEnable () {
            EventsManager.Instance.AddListener<EntityPickedEvent> (OnPickupEvent);
        }

        private void OnDisable () {
            EventsManager.Instance.RemoveListener<EntityPickedEvent> (OnPickupEvent);
        }

        private void OnPickupEvent (EntityPickedEvent eventData) {
            _itemsPicked++;
            if (_itemsPicked == 2) {
                UIManager.Instance.ShowTutorial ("Level009Combine");
            }
        }
    }
}
