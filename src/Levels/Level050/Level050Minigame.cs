/*
 * Owns the cells of the ball-rotation puzzle and the lock flag they consult. At Start it scrambles
 * the board with instant rotations around five fixed cells. Show and Hide slide the panel and fade
 * its shadow. When every cell is valid after a move, CheckPuzzle sets a permanent lock and hides
 * the panel with completion.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level050
{
	/* -------------------------------------------------------------------------- */
	/*                              Level050Minigame                              */
	/* -------------------------------------------------------------------------- */
	public class Level050Minigame : MonoBehaviour
	{
		public Level050Cell[] cells;
		public SpriteRenderer shadow;
		private bool _locked;
		private bool _deadLocked;

		private void Start()
		{
			// The starting layout depends on both these indices and this order, because each
			// rotation moves balls that later rotations also move.
			cells[4].RotateBalls(true);
			cells[14].RotateBalls(true);
			cells[8].RotateBalls(true);
			cells[10].RotateBalls(true);
			cells[9].RotateBalls(true);
		}

		public void Show()
		{
			gameObject.SetActive(true);
			transform.DOLocalMoveY(0f, 0.5f, false).SetEase(Ease.OutBack);
			shadow.gameObject.SetActive(true);
			shadow.DOFade(1f, 0.5f).SetEase(Ease.OutBack);
		}

		public void Hide(bool complete = false)
		{
			shadow.DOFade(0f, 0.5f).SetEase(Ease.InBack).OnComplete(delegate
			{
				shadow.gameObject.SetActive(false);
			});
			if (complete)
			{
				AudioManager.Instance.PlaySound("Complete");
			}
			// Completion and the door sound happen only after the 1 s slide up finishes and the
			// panel is deactivated.
			transform.DOLocalMoveY(10f, 1f, false).SetEase(Ease.InBack).OnComplete(delegate
			{
				gameObject.SetActive(false);
				if (complete)
				{
					AudioManager.Instance.PlaySound("OpenDoors");
					GameManager.Instance.CompleteLevel(null);
				}
			});
		}

		public bool IsLocked()
		{
			return _locked;
		}

		public void Lock()
		{
			_locked = true;
		}

		/// <summary>
		/// After the puzzle is solved, _deadLocked keeps _locked true, so the pending Unlock from
		/// the last move cannot reopen input.
		/// </summary>
		public void Unlock()
		{
			if (!_deadLocked)
			{
				_locked = false;
			}
		}

		public void CheckPuzzle()
		{
			for (int i = 0; i < cells.Length; i++)
			{
				if (!cells[i].Valid())
				{
					return;
				}
			}
			_deadLocked = true;
			Hide(true);
		}
	}
}
