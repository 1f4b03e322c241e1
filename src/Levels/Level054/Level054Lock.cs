/*
 * Opens the dial panel of its controller each time this lock entity is used.
 */
using UnityEngine;

using DG.Tweening;

using Game.Behaviours;

namespace Game.Levels.Level054
{
	/* -------------------------------------------------------------------------- */
	/*                               Level054Lock                                 */
	/* -------------------------------------------------------------------------- */
	public class Level054Lock : EntityBehaviour
	{
		public Level054Controller controller;

		/// <summary>
		/// Show also turns the lock's collider off, so further uses wait until the panel closes.
		/// </summary>
		public override void OnEntityUsed()
		{
			this.controller.Show();
		}
	}
}
