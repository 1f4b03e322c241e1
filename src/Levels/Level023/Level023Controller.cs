/*
 * The controller tracks one selected cell. The first click selects it, clicking it again deselects
 * it, and clicking another cell swaps the two and clears the selection. After each swap Check
 * runs; on the first full match it locks all cells, plays the unlock sound and slides the field
 * away before completing the level.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level023
{
    public class Level023Controller : MonoBehaviour
    {
        private Level023Cell _selectedCell;
        public Level023Cell[] cells;
        public Transform fieldTransform;
        /// <summary>
        /// Set on success so a later Check from a swap still finishing cannot complete the level
        /// twice.
        /// </summary>
        private bool _isCompleted;
    
        public void SelectCell(Level023Cell cell)
        {
            AudioManager.Instance.PlaySound("Click");
            
            if (_selectedCell == null)
            {
                _selectedCell = cell;
                cell.Select();
            }
            else if (cell.Equals(_selectedCell))
            {
                cell.Deselect();
                _selectedCell = null;
            }
            else
            {
                _selectedCell.SwitchWith(cell);
                // The selection clears immediately, so a new selection can start while the swap is
                // still animating.
                _selectedCell = null;
            }
        }

        public void Check()
        {
            if (_isCompleted)
            {
                return;
            }
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Valid())
                {
                    return;
                }
            }
            
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].TurnOff();
            }
            _isCompleted = true;
        
            AudioManager.Instance.PlaySound("Unlock");
            // Starts after a 0.5 s delay and lasts two seconds with a stronger back ease of 1.1,
            // so completion comes about 2.5 s after success.
            fieldTransform.DOLocalMoveY(10, 2).SetEase(Ease.InBack, 1.1f).SetDelay(0.5f).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }
    }
}
