/*
 * Start shows the tap hint. A click punches the ring's scale, turns off its collider so it
 * responds only once, and plays the lever sound. Half a second later it plays the door sound and
 * completes the level, showing the door-tap hint when GameManager calls back.
 */
namespace Game.Levels.Level001 {
    using System.Collections;
    using DG.Tweening;
    using Managers;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class Level001Ring : MonoBehaviour, IPointerClickHandler {
        private Collider2D _collider;
        private Transform _transform;

        private void Start() {
            _transform = transform;
            _collider = GetComponent<Collider2D>();
            UIManager.Instance.ShowTutorial("Level001TapOnRing");
        }

        public void OnPointerClick(PointerEventData eventData) {
            _transform.DOPunchScale(Vector3.one * 0.3f, 0.3f, 0, 0.1f);
            _collider.enabled = false;
            AudioManager.Instance.PlaySound("Lever");
            StartCoroutine(CompleteLevel());
        }

        private IEnumerator CompleteLevel() {
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel(() => {
                UIManager.Instance.ShowTutorial("Level001TapDoor");
            });
        }
    }
}
