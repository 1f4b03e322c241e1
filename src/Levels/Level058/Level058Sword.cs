/*
 * A drag handler that slides its horizontal position along with the vertical drag. Releasing it at
 * the top disables it, notifies the shield and moves it to targetPosition before hiding it.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level058
{
	public class Level058Sword : DragBehaviour
	{
		#region Fields
		public Level058Shield shieldController;

		public float fromX;
		public float toX;
		public Vector3 targetPosition;
		#endregion

		public override void OnDragEvent()
		{
			float dy = verticalLimits.y - verticalLimits.x;
			// v runs from 0 at the bottom limit to 1 at the top; with limits (0, 2), a y of 1
			// gives v = 0.5, which puts x halfway between fromX and toX.
			float v = (_transform.localPosition.y - verticalLimits.x) / dy;
			_transform.localPosition = new Vector3(Mathf.Lerp(fromX, toX, v), _transform.localPosition.y, _transform.localPosition.z);
		}

		public override void OnPointerUpEvent()
		{
			if(GetVerticalPosition().Equals(Position.Top))
			{
				// Disabling comes before RemoveSword because the shield checks both swords'
				// enabled flags.
				enabled = false;
				_collider2D.enabled = false;
				shieldController.RemoveSword();
				_transform.DOLocalMove(targetPosition, 1f).OnComplete(()=>
				{
					gameObject.SetActive(false);
				});
			}
		}
	}
}
