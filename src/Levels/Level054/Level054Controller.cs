/*
 * Runs a two-dial lock. The lock entity opens a panel; each time a dial snaps into place, the dial
 * values are checked. Values 3 and 7, in either order, solve it: the panel slides up and the door
 * lock drops and fades before the level completes. Hiding without completion re-enables the lock
 * collider so the panel can be opened again.
 */
using UnityEngine;

using DG.Tweening;

using Game.Managers;

namespace Game.Levels.Level054
{
	/* -------------------------------------------------------------------------- */
	/*                               Level054Controller                           */
	/* -------------------------------------------------------------------------- */
	public class Level054Controller : MonoBehaviour
	{
		public Level054Pick[] elements;
		public SpriteRenderer shadowRenderer;
		public SpriteRenderer doorsLockRenderer;
		public Transform field;
		public Transform doorsLock;
		public Collider2D lockCollider;

		private Collider2D _collider;

		private void Start()
		{
			this._collider = base.GetComponent<Collider2D>();
		}

		public void CheckPuzzle()
		{
			// A dial value is its z rotation divided by 30 and rounded, so 3 means about 90° and 7
			// about 210°. Either dial may hold either value.
			if (this.elements[0].GetValue() == 3 && this.elements[1].GetValue() == 7
				|| this.elements[1].GetValue() == 3 && this.elements[0].GetValue() == 7)
			{
				this.Hide(true);
			}
		}

		/// <summary>
		/// The panel slide and shadow fade both take 1 s and run side by side. Completion is
		/// reported only after the door lock's 1 s fade that follows the slide.
		/// </summary>
		public void Hide(bool complete)
		{
			AudioManager.Instance.PlaySound("Hide");

			this.field.DOLocalMoveY(10f, 1f, false).OnComplete(delegate
			{
				this.field.gameObject.SetActive(false);

				if (complete)
				{
					AudioManager.Instance.PlaySound("Unlock");

					this.doorsLock.DOLocalMoveY(this.doorsLock.localPosition.y - 1f, 1f, false);
					
					this.doorsLockRenderer.DOFade(0f, 1f).OnComplete(delegate
					{
						this.doorsLock.gameObject.SetActive(false);

						AudioManager.Instance.PlaySound("OpenDoors");
						GameManager.Instance.CompleteLevel();
					});
				}
				else
				{
					this.lockCollider.enabled = true;
				}
			});

			this.shadowRenderer.DOFade(0f, 1f).OnComplete(delegate
			{
				this.shadowRenderer.gameObject.SetActive(false);
			});
		}

		public void Show()
		{
			AudioManager.Instance.PlaySound("Show");
			
			// The lock collider stays off while the panel is open, so the lock cannot be used
			// again until Hide without completion turns it back on.
			this.lockCollider.enabled = false;
			this.field.gameObject.SetActive(true);
			this.field.DOLocalMoveY(0f, 1f, false).SetEase(Ease.OutCubic);

			this.shadowRenderer.gameObject.SetActive(true);
			this.shadowRenderer.DOFade(1f, 1f);
		}
	}
}
