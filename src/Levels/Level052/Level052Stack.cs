/*
 * A tower-style stack of blocks that doubles as its own drag handle. Only the top block can be
 * picked up; it follows the pointer, lifted and drawn in front. On release the block is popped and
 * offered to the controller. If no stack takes it, it goes back on top of this one. Heights of the
 * blocks below set where a pushed block sits.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using DG.Tweening;

using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level052
{
	/* -------------------------------------------------------------------------- */
	/*                               Level052Stack                                */
	/* -------------------------------------------------------------------------- */
	public class Level052Stack : DragBehaviour
	{
		public Level052Controller controller;

		/// <summary>
		/// Top of the stack is the last pushed block, which is the only one a drag can move.
		/// </summary>
		private Stack<Level052Block> _blocks;

		private Vector3 _fromPosition;
		private Vector3 _toPosition;
		private float _time;
		private bool _moved;

		/* -------------------------------------------------------------------------- */
		/*                                Public Properties                           */
		/* -------------------------------------------------------------------------- */
		public Transform StackTransform
		{
			// Falls back to the component's own transform while _transform is null, so the
			// controller can place blocks through it before that field is set.
			get
			{
				if (this._transform == null)
				{
					this._transform = base.transform;
				}
				return this._transform;
			}
		}

		/* -------------------------------------------------------------------------- */
		/*                                     Methods                                */
		/* -------------------------------------------------------------------------- */
		private void Awake()
		{
			// Created in Awake so the stack exists before the controller's Start pushes the
			// starting blocks.
			this._blocks = new Stack<Level052Block>();
		}

		/// <summary>
		/// Accepts a block only on an empty stack or over a strictly larger top. With a size 3 top,
		/// size 2 is accepted while size 3 and size 4 are refused.
		/// </summary>
		public bool CanPush(Level052Block block)
		{
			if (this._blocks.Count == 0 || this._blocks.Peek().size > block.size)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// The offset is the summed height of the blocks already held, measured before the push.
		/// With heights 1 and 0.5 below, the new block sits at y 1.5. Its z is -0.1 times the new
		/// count, here -0.3, so higher blocks draw in front.
		/// </summary>
		public void PushBlock(Level052Block block)
		{
			float height = 0f;

			Level052Block[] blocks = this._blocks.ToArray();

			for (int i = 0; i < blocks.Length; i++)
			{
				height += blocks[i].height;
			}

			this._blocks.Push(block);

			block.BlockTransform.SetParent(this.StackTransform);
			block.BlockTransform.localPosition = Vector3.zero + Vector3.up * height + Vector3.back * 0.1f * this._blocks.Count;
		}
		
		public override void OnPointerDownEvent()
		{
			// Cleared on every press so an empty stack leaves nothing to drag and later pointer
			// events do nothing.
			this.dragTarget = null;
			Level052Block block = this._blocks.Count > 0 ? this._blocks.Peek() : null;

			if (block != null)
			{
				this.dragTarget = block.BlockTransform;
				AudioManager.Instance.PlaySound("Pick");
			}
		}

		public override void OnPointerDownLateEvent()
		{
			if (this.dragTarget != null)
			{
				// The held block sits one unit above the pointer and 6 units toward the camera, so
				// it shows over the other stacks.
				this.dragTarget.position = this._tapPosition + Vector3.up + Vector3.back * 6f;
			}
		}

		public override void OnDragEvent()
		{
			if (this.dragTarget != null)
			{
				this.dragTarget.position = this._dragPosition + Vector3.up + Vector3.back * 6f;
			}
		}

		public override void OnPointerUpEvent()
		{
			if (this.dragTarget != null)
			{
				// The block is removed before the search, so it does not count in CanPush or
				// GetBlocksCount while the stacks are tested. If nothing accepts it, PushBlock
				// puts it back on top at its resting spot.
				Level052Block block = this._blocks.Pop();

				if (!this.controller.FindSuitableStack(block))
				{
					this.PushBlock(block);
				}

				AudioManager.Instance.PlaySound("Drop");
			}
		}

		/// <summary>
		/// Overridden with no body and no base call, so the base class's per-frame update does not
		/// run for stacks.
		/// </summary>
		public override void Update()
		{
			
		}

		public int GetBlocksCount()
		{
			return this._blocks.Count;
		}
	}
}
