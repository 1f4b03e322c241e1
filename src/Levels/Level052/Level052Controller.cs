/*
 * Owns the stacks of the weighing puzzle. It places the starting blocks and finds a stack for a
 * dropped block. After each accepted drop it turns the scale arrow by how many blocks the second
 * stack holds. Five blocks there sink the scale and complete the level.
 */
using UnityEngine;

using DG.Tweening;

using Game.Managers;

namespace Game.Levels.Level052
{
	/* -------------------------------------------------------------------------- */
	/*                               Level052Controller                           */
	/* -------------------------------------------------------------------------- */
	public class Level052Controller : MonoBehaviour
	{
		public Level052Stack[] stacks;
		public InitialStackData[] initialData;
		public Transform weighTransform;
		public Transform arrowTransform;

		private void Start()
		{
			for (int i = 0; i < initialData.Length; i++)
			{
				// Starting blocks go through PushBlock directly, so the size rule in CanPush is
				// not applied to them.
				initialData[i].stack.PushBlock(initialData[i].block);
			}
		}

		public bool FindSuitableStack(Level052Block block)
		{
			for (int i = 0; i < stacks.Length; i++)
			{
				// Only the horizontal distance counts. The first stack in array order that is
				// within 1.5 units and accepts the block takes it.
				float distance = Mathf.Abs(stacks[i].StackTransform.position.x - block.BlockTransform.position.x);

				if (distance <= 1.5f)
				{
					if (stacks[i].CanPush(block))
					{
						stacks[i].PushBlock(block);
						Check();
						return true;
					}
				}
			}
			return false;
		}

		public void Check()
		{
			// The arrow angle falls 32° per block on stacks[1]: 0 blocks give 80°, 1 gives 48°, 5
			// gives -80°.
			float rotation = 80f - (stacks[1].GetBlocksCount() * 32f);
			
			arrowTransform.DOLocalRotate(new Vector3(0f, 0f, rotation), 0.4f, RotateMode.Fast);

			if (stacks[1].GetBlocksCount() == 5)
			{
				AudioManager.Instance.PlaySound("Unlock");
				
				// Reparenting the stack under the scale makes the stack and its blocks sink with
				// it.
				stacks[1].transform.SetParent(weighTransform);
				
				weighTransform.DOLocalMoveY(-10f, 1f, false)
					.SetEase(Ease.InCubic)
					.OnComplete(delegate 
					{
						GameManager.Instance.CompleteLevel(null);
						AudioManager.Instance.PlaySound("OpenDoors");
					});
			}
		}

		/// <summary>
		/// One inspector entry that pairs a starting block with the stack it begins on.
		/// </summary>
		[System.Serializable]
		public struct InitialStackData
		{
			public Level052Stack stack;
			public Level052Block block;
		}
	}
}
