/*
 * Each sword calls RemoveSword when it is pulled free. The shield drops with a bounce and shows
 * the key container only once both swords are disabled.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
	public class Level058Shield : CacheBehaviour
	{
		#region Fields
		public Level058Sword swordLeft;
		public Level058Sword swordRight;
		public GameObject keyContainer;

		private Tweener _tweener;
		private bool _hitSoundPlayed;
		#endregion

		public void RemoveSword()
		{
			// Swords disable themselves before calling here, so the second sword's call is the one
			// that passes.
			if(!swordLeft.enabled && !swordRight.enabled)
			{
				AudioManager.Instance.PlaySound("Creak");
				keyContainer.SetActive(true);
				_tweener = _transform.DOLocalMoveY(-1.3f, 1f).SetEase(Ease.OutBounce).OnUpdate(()=>
				{
					// Plays the hit sound on the first update past 0.3 seconds; the flag makes it
					// play once.
					if(_tweener.Elapsed() >= 0.3f && !_hitSoundPlayed)
					{
						_hitSoundPlayed = true;
						AudioManager.Instance.PlaySound("Hit");
					}
				});
			}
		}
	}
}
