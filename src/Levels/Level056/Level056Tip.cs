/*
 * One tip in a linked chain. Clicking a tip hides it and then shows the tip it links to. A tip
 * that can hide slides along x between its visible and hidden positions and plays its sound each
 * way. A tip that can't hide only switches its collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using Game.Behaviours;
using Game.Managers;
using Game.Components;

namespace Game.Levels.Level056
{
	/* -------------------------------------------------------------------------- */
	/*                               Level056Tip                                  */
	/* -------------------------------------------------------------------------- */
	public class Level056Tip : CacheBehaviour, IPointerClickHandler
	{
		public bool canHide;
		public Level056Tip linkedTip;

		public float visiblePosition;
		public float hiddenPosition;

		public string soundName;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			this.Hide();
		}

		public void Show()
		{
			// The collider comes back only after the 0.5 s slide-in ends, so a tip cannot be
			// clicked while it moves.
			if (this.canHide)
			{
				AudioManager.Instance.PlaySound(this.soundName);

				this.transform.DOLocalMoveX(this.visiblePosition, 0.5f, false).SetEase(Ease.OutBack)
					.OnComplete(delegate 
					{
						this._collider2D.enabled = true;
					});
			}
			else
			{
				this._collider2D.enabled = true;
			}
		}

		public void Hide()
		{
			// The collider goes off first so a second click can't start another hide. The linked
			// tip is shown only after the slide-out ends.
			this._collider2D.enabled = false;

			if (this.canHide)
			{
				AudioManager.Instance.PlaySound(this.soundName);

				this.transform.DOLocalMoveX(this.hiddenPosition, 0.5f, false).SetEase(Ease.InBack)
					.OnComplete(delegate 
					{
						this.linkedTip.Show();
					});
			}
			else
			{
				this.linkedTip.Show();
			}
		}
	}
}
