/*
 * Runs the tile puzzle. The first click selects a cell; a second click on the same cell rotates
 * it, and a click on a different cell swaps the two. The component's enabled flag serves as the
 * input lock: cells disable it while animating, and Check re-enables it unless every cell is
 * valid, in which case the level completes.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Components;
using Game.Helpers;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level057
{
	public class Level057Controller : MonoBehaviour
	{
		#region Fields
		public Level057Cell[] cells;
		public SpriteRenderer pictureRenderer;
		public Sprite completedPictureSprite;

		private Level057Cell _selectedCell;
		#endregion

		public void Shuffle()
		{
			for(int i = 0; i < cells.Length; i ++)
			{
				Level057Cell targetCell = cells[i];
				// Keeps drawing until it gets a cell other than cells[i], so the array needs at
				// least two cells for the loop to end.
				while(targetCell.Equals(cells[i]))
				{
					targetCell = cells[Random.Range(0, cells.Length)];
				}
				cells[i].SwitchFast(targetCell);
				// The rotation is set after the swap, so each cell in turn gets its own random
				// quarter turn.
				cells[i].Rotation = Random.Range(0, 4);
			}
		}

		public void Show()
		{
			AudioManager.Instance.PlaySound("ShowHide");
			enabled = false;
			gameObject.SetActive(true);
			transform.DOLocalMoveX(0f, 1f).SetEase(Ease.OutBack).OnComplete(() =>
			{
				enabled = true;
			});
		}

		public void SelectCell(Level057Cell cell)
		{
			AudioManager.Instance.PlaySound("Click");
			if(_selectedCell == null)
			{
				_selectedCell = cell;
				_selectedCell.Select();
			}
			else
			{
				if(_selectedCell.Equals(cell))
				{
					_selectedCell.Rotate();
					AudioManager.Instance.PlaySound("Rotate");
				}
				else
				{
					_selectedCell.Switch(cell);
					AudioManager.Instance.PlaySound("Switch");
				}
				// Cleared after either action, so the next click starts a new selection.
				_selectedCell = null;
			}
		}

		public void Check()
		{
			for(int i = 0; i < cells.Length; i ++)
			{
				if(!cells[i].Valid())
				{
					// Input is re-enabled only when some cell is wrong; once the puzzle is solved
					// the controller stays disabled while it slides away and the level completes.
					enabled = true;
					return;
				}
			}
			AudioManager.Instance.PlaySound("ShowHide");
			pictureRenderer.sprite = completedPictureSprite;
			transform.DOLocalMoveX(15f, 1f).SetEase(Ease.InBack).OnComplete(() =>
			{
				pictureRenderer.transform.DOLocalMoveX(2.73f, 0.5f).OnComplete(() =>
				{
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel();
				});
			});
		}
	}
}
