/*
 * Runs one hex cell of a ball-rotation puzzle. Clicking a cell that holds a ball and has six
 * neighbours moves every neighbour's ball one step around the ring. The click is ignored while the
 * shared minigame is locked. The animated rotation locks the minigame and unlocks it when the
 * centre ball's punch tween ends. When that tween ends, it also asks the minigame to check the
 * board. Valid reports whether this cell's ball, or its emptiness, matches the colour the cell
 * requires.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Levels.Level050
{
	/* -------------------------------------------------------------------------- */
	/*                               Level050Cell                                 */
	/* -------------------------------------------------------------------------- */
	public class Level050Cell : MonoBehaviour, IPointerClickHandler
	{
		/// <summary>
		/// Neighbour ring in rotation order; RotateBalls shifts balls between these cells by array
		/// index, so the order sets the turning direction.
		/// </summary>
		public Level050Cell[] aroundCells;
		public Level050Ball ball;
		public Level050Ball.BallColor requiredColor;
		public Level050Minigame minigame;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			// Cells without a centre ball or without a full ring of six cannot be turned, and
			// clicks are dropped while another rotation is animating.
			if (this.ball != null && aroundCells.Length == 6 && !this.minigame.IsLocked())
			{
				this.RotateBalls();
			}
		}

		/// <summary>
		/// Each ball moves from slot i to slot i-1 and the first wraps to the last. With balls
		/// A,B,C,D,E,F in slots 0..5 the result is B,C,D,E,F,A. The fast path snaps positions with
		/// no lock, sound or check.
		/// </summary>
		public void RotateBalls(bool fast = false)
		{
			if (fast)
			{
				Level050Ball ball = this.aroundCells[0].ball;
				for (int i = 1; i < this.aroundCells.Length; i++)
				{
					this.aroundCells[i - 1].ball = this.aroundCells[i].ball;
					if (this.aroundCells[i - 1].ball != null)
					{
						this.aroundCells[i - 1].ball.transform.SetParent(this.aroundCells[i - 1].transform);
						this.aroundCells[i - 1].ball.transform.localPosition = Vector3.zero;
					}
				}
				this.aroundCells[this.aroundCells.Length - 1].ball = ball;
				if (ball != null)
				{
					this.aroundCells[this.aroundCells.Length - 1].ball.transform.SetParent(this.aroundCells[this.aroundCells.Length - 1].transform);
					this.aroundCells[this.aroundCells.Length - 1].ball.transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				float duration = 0.3f;
				this.minigame.Lock();
				// The punch and the moves share one 0.3 s duration, so CheckPuzzle sees the balls
				// in place, and Unlock then reopens input.
				this.ball.transform.DOPunchScale(Vector3.one / 2f, duration, 10, 1f).OnComplete(delegate
				{
					this.minigame.CheckPuzzle();
					this.minigame.Unlock();
				});
				Level050Ball ball = this.aroundCells[0].ball;
				for (int i = 1; i < this.aroundCells.Length; i++)
				{
					this.aroundCells[i - 1].ball = this.aroundCells[i].ball;
					if (this.aroundCells[i - 1].ball != null)
					{
						this.aroundCells[i - 1].ball.transform.SetParent(this.aroundCells[i - 1].transform);
						this.aroundCells[i - 1].ball.transform.DOLocalMove(Vector3.zero, duration, false);
					}
				}
				this.aroundCells[this.aroundCells.Length - 1].ball = ball;
				if (ball != null)
				{
					this.aroundCells[this.aroundCells.Length - 1].ball.transform.SetParent(this.aroundCells[this.aroundCells.Length - 1].transform);
					this.aroundCells[this.aroundCells.Length - 1].ball.transform.DOLocalMove(Vector3.zero, duration, false);
				}
				AudioManager.Instance.PlaySound("Switch");
			}
		}

		/// <summary>
		/// An empty cell is valid only when its required colour is None; otherwise the ball's
		/// colour must equal the required one.
		/// </summary>
		public bool Valid()
		{
			return this.ball == null
				? this.requiredColor == Level050Ball.BallColor.None
				: this.ball.ballColor == this.requiredColor;
		}
	}
}
