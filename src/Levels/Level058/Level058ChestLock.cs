/*
 * Using the lock only shakes it and plays a sound. DOKill and the rotation reset keep repeated
 * uses from stacking punch tweens.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
	public class Level058ChestLock : EntityBehaviour
	{
		public override void OnEntityUsed()
		{
			_transform.DOKill();
			_transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			_transform.DOPunchRotation(new Vector3(0f, 0f, 10f), 1f, 5, 1f);
			AudioManager.Instance.PlaySound("HitMetal");
		}
	}
}
