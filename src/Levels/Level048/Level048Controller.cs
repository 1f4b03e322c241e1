/*
 * Runs a multi-circle digit rotation puzzle. Start scrambles the circles with a fixed series of
 * instant rotations. Buttons then call RotateCircle with fast set to false, which shifts one
 * circle, animates the digits and checks after a delay whether every cell is valid. The two paths
 * shift in opposite directions, so a player rotation reverses one shuffle rotation of the same
 * circle. _blocked stays set during an animated rotation and its check, and stays set for good
 * once the puzzle is solved.
 */
using System.Collections;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level048
{
    public class Level048Controller : MonoBehaviour
    {
        [System.Serializable]
        public class Circle
        {
            public Level048Cell[] cells;
        }
        public Circle[] circles;
        public SpriteRenderer shadow;

        bool _blocked;

        private void Start()
        {
            Shuffle();
        }

        public bool Blocked()
        {
            return _blocked;
        }

        /// <summary>
        /// The same series runs every time, so the starting layout is fixed; circle indices up to 8
        /// require at least nine circles.
        /// </summary>
        private void Shuffle()
        {
            RotateCircle(0, true);
            RotateCircle(2, true);
            RotateCircle(8, true);
            RotateCircle(1, true);
            RotateCircle(3, true);
            RotateCircle(0, true);
            RotateCircle(1, true);
        }

        public void RotateCircle(int id, bool fast)
        {
            _blocked = true;

            Circle circle = circles[id];

            if (fast)
            {
                // Shifts toward higher indices: cell i takes cell i-1's digit and cell 0 takes the
                // last one's; e.g. [1, 2, 3] becomes [3, 1, 2].
                Transform firstDigit = circle.cells[circle.cells.Length - 1].digit;
                int firstDigitValue = circle.cells[circle.cells.Length - 1].digitValue;
                for (int i = circle.cells.Length - 1; i > 0; i--)
                {
                    circle.cells[i].digit = circle.cells[i - 1].digit;
                    circle.cells[i].digitValue = circle.cells[i - 1].digitValue;
                    circle.cells[i].digit.SetParent(circle.cells[i].transform);
                }
                circle.cells[0].digit = firstDigit;
                circle.cells[0].digitValue = firstDigitValue;
                circle.cells[0].digit.SetParent(circle.cells[0].transform);
                for (int i = 0; i < circle.cells.Length; i++)
                {
                    // Snaps the digits into place without tweening and skips the win check.
                    circle.cells[i].digit.localPosition = Vector3.forward * 0.1f;
                }
                _blocked = false;
            }
            else
            {
                // Shifts toward lower indices, the reverse of the fast path; e.g. [1, 2, 3]
                // becomes [2, 3, 1].
                Transform firstDigit = circle.cells[0].digit;
                int firstDigitValue = circle.cells[0].digitValue;
                for (int i = 0; i < circle.cells.Length - 1; i++)
                {
                    circle.cells[i].digit = circle.cells[i + 1].digit;
                    circle.cells[i].digitValue = circle.cells[i + 1].digitValue;
                    // SetParent keeps the world position, letting the tween slide each digit from
                    // its old cell.
                    circle.cells[i].digit.SetParent(circle.cells[i].transform);
                }
                circle.cells[circle.cells.Length - 1].digit = firstDigit;
                circle.cells[circle.cells.Length - 1].digitValue = firstDigitValue;
                circle.cells[circle.cells.Length - 1].digit.SetParent(circle.cells[circle.cells.Length - 1].transform);
                for (int i = 0; i < circle.cells.Length; i++)
                {
                    circle.cells[i].digit.DOLocalMove(Vector3.forward * 0.1f, 0.3f);
                }

                StartCoroutine(Check());
            }
        }

        IEnumerator Check()
        {
            // Waits past the 0.3 second slide.
            yield return new WaitForSeconds(0.4f);
            bool completed = true;
            for (int i = 0; i < circles.Length; i++)
            {
                for (int j = 0; j < circles[i].cells.Length; j++)
                {
                    if (!circles[i].cells[j].Valid())
                    {
                        completed = false;
                        // Leaves only the inner loop; completed is already false, so the outcome
                        // is unchanged.
                        break;
                    }
                }
            }
            if (completed)
            {
                AudioManager.Instance.PlaySound("Unlock");
                shadow.DOFade(0, 1.5f).OnComplete(() =>
                {
                    shadow.gameObject.SetActive(false);
                });
                transform.DOLocalMoveY(10, 1.5f).SetEase(Ease.InBack, 0.6f).OnComplete(() =>
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                });
            }
            else
            {
                _blocked = false;
            }
        }
    }
}
