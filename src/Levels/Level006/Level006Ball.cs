/*
 * Places a ball along a polyline of path points by a fraction of its total length. Awake sums the
 * segment lengths once. SetProgress walks the segments again, adding up length until the target
 * distance falls inside one, then interpolates within that segment.
 */
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level006 {
    public class Level006Ball : MonoBehaviour {
        public Transform[] path;
        private float _distance;

        private void Awake () {
            UpdateDefaults ();
        }

        private void Start () {
            UIManager.Instance.ShowTutorial ("Level006Rotate");
        }

        private void UpdateDefaults () {
            //calculate distance
            for (int i = 1; i < path.Length; i++) {
                // Local positions are summed here and written straight to the ball's localPosition
                // later, so the path points are read as if they share the ball's parent space.
                _distance += Vector2.Distance (path[i - 1].localPosition, path[i].localPosition);
            }
        }

        public void SetProgress (float percent) {
            var currentDistance = _distance * percent;
            float distance = 0;
            for (int i = 1; i < path.Length; i++) {
                distance += Vector2.Distance (path[i - 1].localPosition, path[i].localPosition);
                // If percent is above 1, no segment satisfies this test and the ball stays where
                // it was.
                if (currentDistance <= distance) {
                    // Turns the target into the distance still left to this segment's end. With
                    // segments 2 and 3 long and percent 0.6, the target is 3. The second segment
                    // ends at 5, leaving 2, so t = 1 − 2/3 ≈ 0.33, one unit into that segment.
                    currentDistance = distance - currentDistance;
                    var position = Vector3.Lerp (path[i - 1].localPosition, path[i].localPosition, 1 - (currentDistance / Vector2.Distance (path[i - 1].localPosition, path[i].localPosition)));
                    // Depth is pinned at -0.1 whatever the path points' z.
                    position.z = -0.1f;
                    transform.localPosition = position;
                    break;
                }
            }
        }
    }
}
