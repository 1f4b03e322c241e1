/*
 * Pairs up revealed cells. The first reported cell is held, and the second either matches the
 * first one's linkedCell, applying both, or mismatches, hiding both. The level completes once
 * every cell is activated.
 */
using UnityEngine;
using Game.Managers;

namespace Game.Levels.Level045
{
	public class Level045Controller : MonoBehaviour
    {
        public Level045Cell[] cells;
        Level045Cell _selectedCell;

		public void ActivateCell(Level045Cell cell)
        {
            if (_selectedCell == null)
            {
                _selectedCell = cell;
            }
            else
            {
                // Only the first cell's link is checked.
                if (!_selectedCell.linkedCell.Equals(cell))
                {
                    _selectedCell.Deactivate();
                    cell.Deactivate();
                }
                else
                {
                    _selectedCell.Apply();
                    cell.Apply();
                    AudioManager.Instance.PlaySound("WindShort");
                }
                // The selection clears after every second cell, whether it matched or not.
                _selectedCell = null;
            }
        }

        public void CheckPuzzle()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Activated())
                {
                    // Any unactivated cell ends the check.
                    return;
                }
            }
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
