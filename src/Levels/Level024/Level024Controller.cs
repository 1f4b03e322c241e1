/*
 * Finishes the puzzle once every cell shows its required symbol. Cells call CheckPuzzle after each
 * turn, and the first call that finds all of them valid disables every cell, raises the hover
 * object 7 units over 2 s after a 0.6 s delay, and completes the level half a second later.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using Game.Managers;


namespace Game.Levels.Level024
{
    public class Level024Controller : MonoBehaviour
    {
        public Level024Cell[] cells;
        public Transform hover;
        /// <summary>
        /// Stops later checks from running the finish again once it has started.
        /// </summary>
        private bool _isCompleted;


        public void CheckPuzzle()
        {
            if (!_isCompleted)
            {
                for (int i = 0; i < cells.Length; i++)
                {
                    if (!cells[i].Valid())
                    {
                        return;
                    }
                }

                for (int i = 0; i < cells.Length; i++)
                {
                    cells[i].Disable();
                }

                _isCompleted = true;
                AudioManager.Instance.PlaySound("Unlock");
                hover.DOLocalMoveY(hover.localPosition.y + 7, 2).SetDelay(0.6f).OnComplete(() =>
                {
                    StartCoroutine(CompleteLevel());
                }).SetEase(Ease.InCubic);
            }
        }


        private IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
