/*
 * Using an entity on the lock turns off its collider so it can't be used again. A coroutine then
 * waits one second, plays the door sound and completes the level.
 */
using System.Collections;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level005 {
    public class Level005Lock : EntityBehaviour {
        public override void OnEntityUsed () {
            _collider2D.enabled = false;
            StartCoroutine (OpenDoors ());
        }

        private IEnumerator OpenDoors () {
            yield return new WaitForSeconds (1);
            AudioManager.Instance.PlaySound ("OpenDoors");
            GameManager.Instance.CompleteLevel ();
        }
    }
}
