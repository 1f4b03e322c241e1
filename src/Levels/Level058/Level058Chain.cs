/*
 * Using the chain shows the opened chest, hides the chain and disables the chest collider, so the
 * closed chest takes no more input.
 */
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level058
{
	public class Level058Chain : EntityBehaviour
	{
		#region Fields
		public GameObject openedChest;
		public Collider2D chestCollider;
		#endregion

		public override void OnEntityUsed()
		{
			openedChest.SetActive(true);
			gameObject.SetActive(false);
			chestCollider.enabled = false;
			AudioManager.Instance.PlaySound("HitChain");
		}
	}
}
