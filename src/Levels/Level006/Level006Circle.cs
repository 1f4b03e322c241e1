/*
 * Each rotate event adds half the frame time to the progress and moves the ball to match. If the
 * event arrives every frame while rotating, about two seconds of rotation carries the ball to the
 * end. At 1, the circle disables itself, plays a lever sound, and a coroutine completes the level
 * after one second.
 */
using System.Collections;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level006 {
    public class Level006Circle : RotateBehaviour {
        public Level006Ball ball;
        private float progress;

        public override void OnRotateEvent () {
            // Progress only goes up and ignores rotation direction; any rotate event moves the
            // ball forward.
            progress += Time.deltaTime * 0.5f;
            ball.SetProgress (progress);
            if (progress >= 1f) {
                AudioManager.Instance.PlaySound ("TurnLever");
                enabled = false;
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
