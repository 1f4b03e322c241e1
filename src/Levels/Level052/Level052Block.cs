/*
 * Data for one stackable block: stacks compare its size, and its height sets how far up the next
 * block sits.
 */
using UnityEngine;

using Game.Behaviours;

namespace Game.Levels.Level052
{
	/* -------------------------------------------------------------------------- */
	/*                               Level052Block                                */
	/* -------------------------------------------------------------------------- */
	public class Level052Block : CacheBehaviour
	{
		public int size;
		public float height;

		public Transform BlockTransform => _transform;
	}
}
