/*
 * A dragged chest locks in place once it is released at local x 0.3 or less: dragging and its
 * collider are turned off and it eases to the lower horizontal limit.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level058
{
	public class Level058Chest : DragBehaviour
	{
		public override void OnPointerUpEvent()
		{
			if(_transform.localPosition.x <= 0.3f)
			{
				enabled = false;
				_collider2D.enabled = false;
				_transform.DOLocalMoveX(horizontalLimits.x, 0.5f).SetEase(Ease.OutBack);
			}
		}
	}
}
