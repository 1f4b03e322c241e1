/*
 * Clicking the door completes the level only if every linked curtain reports opened; otherwise the
 * click is ignored. With an empty curtains array the first click succeeds. The collider goes off
 * on success, so the level can't be completed twice from here.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level007 {
    public class Level007Door : MonoBehaviour, IPointerClickHandler {
        public Level007Curtain[] curtains;
        private Collider2D _collider;
        void IPointerClickHandler.OnPointerClick (PointerEventData eventData) {
            foreach (var item in curtains) {
                if (!item.Opened ())
                    return;
            }
            AudioManager.Instance.PlaySound ("OpenDoors");
            _collider.enabled = false;
            GameManager.Instance.CompleteLevel ();
        }

        private void Start () {
            _collider = GetComponent<Collider2D> ();
        }
    }
}
