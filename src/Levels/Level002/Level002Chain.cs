/*
 * Shows the drag hint on Start when showTutorial is set. Pressing kills any running tween so it
 * cannot fight the drag. Releasing tweens the chain to verticalLimits.y over 0.4 seconds. If
 * GetVerticalPosition then reports Bottom, it plays the unlock sound, turns this component off,
 * and completes the level one second later.
 */
namespace Game.Levels.Level002 {
    using System.Collections;
    using DG.Tweening;
    using Managers;
    using Behaviours;
    using UnityEngine;

    public class Level002Chain : DragBehaviour {
        public bool showTutorial = true;

        public override void Start() {
            base.Start();
            if (showTutorial) {
                UIManager.Instance.ShowTutorial("Level002Drag");
            }
        }
        public override void OnPointerDownEvent() {
            _transform.DOKill();
        }
        public override void OnPointerUpEvent() {
            _transform.DOKill();
            _transform.DOLocalMoveY(verticalLimits.y, 0.4f);
            if (GetVerticalPosition().Equals(Position.Bottom)) {
                AudioManager.Instance.PlaySound("Unlock");
                enabled = false;
                StartCoroutine(CompleteLevel());
            }
        }

        private IEnumerator CompleteLevel() {
            yield return new WaitForSeconds(1f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel(null);
        }
    }
}
