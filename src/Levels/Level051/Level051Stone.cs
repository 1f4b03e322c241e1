/*
 * Drops a dragged stone when it is released. A release inside a central zone lowers its floor
 * limit, then breaks the floor, bursts particles, shakes the level and reveals a gem. Any other
 * release lands the stone on its normal floor and makes it draggable again.
 */
using UnityEngine;

using DG.Tweening;

using Game.Behaviours;

namespace Game.Levels.Level051
{
	/* -------------------------------------------------------------------------- */
	/*                              Level051Stone                                 */
	/* -------------------------------------------------------------------------- */
	[RequireComponent(typeof(Collider2D))]
	public class Level051Stone : DragBehaviour
	{
		public GameObject gem;
		public Transform levelTransform;
		public ParticleSystem hitParticles;
		public GameObject floor;

		private bool _breakFloor;
		private float _dropSpeed = 10f;

		public override void OnPointerUpEvent()
		{
			// The collider stays off during the fall; only a normal landing turns it back on, so a
			// stone that broke the floor can't be dragged again.
			_collider2D.enabled = false;

			// The breaking zone is x from -2 to 2 and y at least 1. Reaching it sets the floor
			// level (verticalLimits.x) to -10 and flags the break, and neither is reset.
			if (_transform.localPosition.x <= 2f)
			{
				if (_transform.localPosition.x >= -2f)
				{
					if (_transform.localPosition.y >= 1f)
					{
						this.verticalLimits.x = -10f;
						this._breakFloor = true;
					}
				}
			}

			float distance = this._transform.localPosition.y - this.verticalLimits.x;
			// Fall time is distance / 10 capped at 0.4 s. From y 3 to a floor at -1, 4 units gives
			// 0.4 s; from 0.5 to 0, it gives 0.05 s.
			float time = Mathf.Clamp(distance / _dropSpeed, 0f, 0.4f);

			this._transform
				.DOLocalMoveY(this.verticalLimits.x, time)
				.SetEase(Ease.InExpo)
				.OnComplete(delegate
				{
					if (_breakFloor)
					{
						Game.Managers.AudioManager.Instance.PlaySound("Hit");
						floor.SetActive(false);
						hitParticles.Play();
						levelTransform.DOShakePosition(0.5f, 0.2f, 10, 90f, false);
						gem.SetActive(true);
					}
					else
					{
						Game.Managers.AudioManager.Instance.PlaySound("Floor");
						_collider2D.enabled = true;
					}
				});
		}
	}
}
