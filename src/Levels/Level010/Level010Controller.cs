/*
 * Each ring calls CheckPuzzle when its handle enters the low zone. When both rings report turned
 * on together, both are disabled, the unlock sound plays, and a coroutine completes the level a
 * second later. The check only runs on entry, so the ring that arrives second triggers it.
 */
using System.Collections;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level010 {
    public class Level010Controller : MonoBehaviour {
        public Level010Ring ringLeft;
        public Level010Ring ringRight;

        public void CheckPuzzle () {
            if (ringLeft.IsTurnedOn () && ringRight.IsTurnedOn ()) {
                ringLeft.Disable ();
                ringRight.Disable ();
                AudioManager.Instance.PlaySound ("Unlock");
                StartCoroutine (OpenDoors ());
            }
        }

        private IEnumerator OpenDoors () {
            yield return new WaitForSeconds (1);
            AudioManager.Instance.PlaySound ("OpenDoors");
            GameManager.Instance.CompleteLevel ();
        }
    }
}
