/*
 * Using an entity on the lock plays the unlock sound and fades its sprite out over 0.4 s. When the
 * fade ends it plays the door sound, completes the level and deactivates the lock's GameObject.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level011 {
    public class Level011Lock : EntityBehaviour {
        public SpriteRenderer renderer2d;

        public override void OnEntityUsed () {
            AudioManager.Instance.PlaySound ("Unlock");
            renderer2d.DOFade (0f, 0.4f)
                .OnComplete (() => {
                    AudioManager.Instance.PlaySound ("OpenDoors");
                    GameManager.Instance.CompleteLevel ();
                    gameObject.SetActive (false);
                });
        }
    }
}
