/*
 * Using the key fades it out and doubles its size over half a second. When the fade ends, the key
 * hides itself and enables the chain's collider and behaviour, so the chain can be used next.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class Level058ChestLockKey : EntityBehaviour
	{
		#region Fields
		public Collider2D chainCollider;
		public Level058Chain chainBehaviour;
		#endregion

		public override void OnEntityUsed()
		{
			_transform.DOKill();
			_spriteRenderer.DOFade(0f, 0.5f).OnComplete(() =>
			{
				gameObject.SetActive(false);
				chainCollider.enabled = true;
				chainBehaviour.enabled = true;
			});
			_transform.DOScale(Vector3.one * 2f, 0.5f);
			AudioManager.Instance.PlaySound("Unlock");
		}
	}
}
