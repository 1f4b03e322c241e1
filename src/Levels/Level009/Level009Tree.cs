/*
 * Using an entity on the tree fells it only once the spears component is disabled. The fall is a
 * 0.7 s shake, then a 2 s InExpo rotation to -78 degrees after a 0.3 s delay. After that it plays
 * the door sound and completes the level, handing over a callback that shows the notification
 * tutorial. If the spears are still up, the tree and spears shake briefly instead.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level009 {
    public class Level009Tree : EntityBehaviour {
        public Level009Spears spears;

        public override void OnEntityUsed () {
            if (!spears.enabled) {
                enabled = false;
                AudioManager.Instance.PlaySound ("Hit");
                _transform.DOShakePosition (0.7f, 0.1f, 10, 90, false)
                    .OnComplete (() => {
                        AudioManager.Instance.PlaySound ("Tree");
                        _transform.DOLocalRotate (new Vector3 (0f, 0f, -78f), 2f, RotateMode.Fast)
                            .SetDelay (0.3f)
                            .SetEase (Ease.InExpo)
                            .OnComplete (() => {
                                AudioManager.Instance.PlaySound ("OpenDoors");
                                // The callback goes to CompleteLevel, so the notification shows
                                // whenever GameManager invokes it.
                                GameManager.Instance.CompleteLevel (() => {
                                    UIManager.Instance.ShowTutorial ("Level009Notification");
                                });
                            });
                    });
            } else {
                // This is feedback for a failed use: both objects shake for 0.4 s and nothing else
                // changes.
                _transform.DOShakePosition (0.4f, 0.1f, 10, 90, false);
                spears.transform.DOShakePosition (0.4f, 0.1f, 10, 90, false);
            }
        }
    }
}
