/*
 * Runs a two-circle digit rotation puzzle. Each RotateCircle call shifts the digits of one circle
 * by one cell, reparents them and tweens them into place. After a delay it checks whether every
 * cell in both circles holds its required value. _blocked is set for the whole rotation and check,
 * so the buttons ignore input until the check finds the puzzle unsolved; after a success it stays
 * set.
 */
using System.Collections;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level044
{
    public class Level044Controller : MonoBehaviour
    {
        [System.Serializable]
        public class Circle
        {
            public Level044Cell[] cells;
        }

        public enum CircleType
        {
            Left, Right
        }

        public Circle circleLeft;
        public Circle circleRight;
        public SpriteRenderer shadow;

        bool _blocked;

        public bool Blocked()
        {
            return _blocked;
        }

        public void RotateCircle(CircleType type)
        {
            _blocked = true;

            Circle circle = null;
            switch (type)
            {
                case CircleType.Left: circle = circleLeft; break;
                case CircleType.Right: circle = circleRight; break;
            }

            // Shifts toward lower indices: cell i takes cell i+1's digit and the last cell takes
            // the first's; e.g. values [1, 2, 3] become [2, 3, 1].
            Transform firstDigit = circle.cells[0].digit;
            int firstDigitValue = circle.cells[0].digitValue;
            for (int i = 0; i < circle.cells.Length - 1; i++)
            {
                circle.cells[i].digit = circle.cells[i + 1].digit;
                circle.cells[i].digitValue = circle.cells[i + 1].digitValue;
                // Reparenting keeps each digit's world position, so the tween below slides it from
                // its old cell to its new one.
                circle.cells[i].digit.SetParent(circle.cells[i].transform);
            }
            circle.cells[circle.cells.Length - 1].digit = firstDigit;
            circle.cells[circle.cells.Length - 1].digitValue = firstDigitValue;
            circle.cells[circle.cells.Length - 1].digit.SetParent(circle.cells[circle.cells.Length - 1].transform);
            for (int i = 0; i < circle.cells.Length; i++)
            {
                // Local (0, 0, 0.1) is the resting spot inside a cell.
                circle.cells[i].digit.DOLocalMove(Vector3.forward * 0.1f, 0.3f);
            }

            StartCoroutine(Check());
        }

        IEnumerator Check()
        {
            // Waits past the 0.3 second slide before reading the cells.
            yield return new WaitForSeconds(0.4f);
            bool completed =  true;
            for (int i = 0; i < circleLeft.cells.Length; i++)
            {
                // Indexes both circles with the same i, so circleRight needs at least as many
                // cells as circleLeft.
                if (!circleLeft.cells[i].Valid() || !circleRight.cells[i].Valid())
                {
                    completed = false;
                    break;
                }
            }
            if (completed)
            {
                AudioManager.Instance.PlaySound("Unlock");
                // The shadow fade and the lift both start after a one second delay.
                shadow.DOFade(0, 1.5f).SetDelay(1).OnComplete(() =>
                {
                    shadow.gameObject.SetActive(false);
                });
                transform.DOLocalMoveY(10, 1.5f).SetDelay(1).SetEase(Ease.InBack, 0.6f).OnComplete(() =>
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
