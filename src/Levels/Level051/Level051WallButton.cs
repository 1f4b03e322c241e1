/*
 * Handles a one-shot wall button. A click disables its collider, swaps its sprite, plays dust and
 * a sound, and after one second reveals a gem. The button then fades out and deactivates itself.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using Game.Behaviours;

namespace Game.Levels.Level051
{
	/* -------------------------------------------------------------------------- */
	/*                               Level051WallButton                           */
	/* -------------------------------------------------------------------------- */
	[RequireComponent(typeof(Collider2D))]
	[RequireComponent(typeof(SpriteRenderer))]
	public class Level051WallButton : CacheBehaviour, IPointerClickHandler
	{
		public GameObject gem;
		public Sprite toggleSprite;
		public ParticleSystem dustParticles;

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			// Turning the collider off first stops a second click from starting another unlock
			// routine.
			this._collider2D.enabled = false;
			base.StartCoroutine(UnlockRoutine());

			Game.Managers.AudioManager.Instance.PlaySound("StoneButton");
		}

		IEnumerator UnlockRoutine()
		{
			this._spriteRenderer.sprite = toggleSprite;
			this.dustParticles.Play();

			// The gem appears a full second after the press; the button's fade only starts after
			// that.
			yield return new WaitForSeconds(1f);

			this.gem.SetActive(true);

			this._spriteRenderer.DOFade(0f, 0.5f).OnComplete(delegate
			{
				this.gameObject.SetActive(false);
			});
		}
	}
}
