/*
 * A plank dragged sideways through DragBehaviour. When a drag leaves it in the right-hand
 * position, it stops reacting and runs a chained fall. It snaps to the right limit, then tilts and
 * slides to a fixed point, then drops, hides the door handles and completes the level. Each stage
 * begins in the previous tween's OnComplete, so the creak, hit and door sounds line up with the
 * motion.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level004 {
    public class Level004Plank : DragBehaviour {
        private Collider2D _collider;
        public GameObject[] handles;

        public override void Start () {
            base.Start ();
            _collider = GetComponent<Collider2D> ();
            UIManager.Instance.ShowTutorial ("Level004Notification");
        }

        public override void OnDragEvent () {
            if (GetHorizontalPosition ().Equals (Position.Right)) {
                // The component and its collider are both turned off before the tweens start, so
                // no further pointer hits can start the sequence again.
                enabled = false;
                _collider.enabled = false;
                _transform.DOLocalMoveX (horizontalLimits.y, 0.2f, false)
                    .OnComplete (() => {
                        AudioManager.Instance.PlaySound ("Creak");
                        // Rotation and slide run in parallel over the same 0.5 s.
                        _transform.DORotate (new Vector3 (0, 0, -10), 0.5f, RotateMode.Fast);
                        _transform.DOLocalMove (new Vector3 (2.149f, -0.466f, -0.2f), 0.5f, false)
                            .SetEase (Ease.Linear)
                            .OnComplete (() => {
                                AudioManager.Instance.PlaySound ("HitWood");
                                // The drop lasts 0.5 s with InQuad easing. The 0.1 s straightening
                                // below begins after 0.3 s, so the plank levels out at 0.4 s, just
                                // before it lands.
                                _transform.DOLocalMoveY (-2.532f, 0.5f)
                                    .SetEase (Ease.InQuad)
                                    .OnComplete (() => {
                                        // Handles are hidden only once the drop has finished.
                                        foreach (var handle in handles) {
                                            handle.SetActive (false);
                                        }
                                        AudioManager.Instance.PlaySound ("OpenDoors");
                                        GameManager.Instance.CompleteLevel ();
                                    });
                                _transform.DORotate (new Vector3 (0, 0, 0), 0.1f, RotateMode.Fast)
                                    .SetDelay (0.3f);
                            });
                    });
            }
        }
    }
}
