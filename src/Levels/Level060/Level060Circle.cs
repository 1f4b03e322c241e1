/*
 * One of two linked rotating circles that share a middle element. Each rotation re-parents the
 * shared element to this circle and hands the element now in the new rotation slot to the linked
 * circle, which stores it in its own current slot. The controller's enabled flag locks out input
 * during a turn, and Check restores it.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level060
{
	public class Level060Circle : CacheBehaviour
	{
		#region Fields
		public Level060Circle linkedCircle;
		public Transform[] dynamicElements;
		public Transform[] requiredElements;
		public Transform middleElement;

		public Level060Controller controller;
		private int rotation;
		#endregion

		public void Rotate(bool fast = false)
		{
			// Does nothing while the controller is disabled, and that includes fast rotations.
			if(controller.enabled)
			{
				controller.enabled = false;
				middleElement.SetParent(_transform);
				// Mathf.Repeat wraps 3 + 1 back to 0.
				rotation = (int)Mathf.Repeat(rotation + 1, 4);
				linkedCircle.SetMiddleElement(dynamicElements[rotation]);
				if(!fast)
				{
					AudioManager.Instance.PlaySound("Click");
					AudioManager.Instance.PlaySound("Rotate");
					_transform.DOLocalRotate(new Vector3(0f, 0f, 90f * rotation), 0.6f).SetEase(Ease.InOutBack).OnComplete(() =>
					{
						controller.Check();
					});
				}
				else
				{
					_transform.localRotation = Quaternion.Euler(0f, 0f, 90f * rotation);
					controller.Check();
				}
			}
		}

		public void SetMiddleElement(Transform element)
		{
			// Writes into the slot for this circle's current rotation, replacing the element that
			// was there.
			dynamicElements[rotation] = element;
			middleElement = element;
		}

		public bool Valid()
		{
			// Solved only at rotation 0 with every slot holding its required element in the same
			// order.
			if(rotation != 0) return false;
			for(int i = 0; i < dynamicElements.Length; i ++)
			{
				if(!dynamicElements[i].Equals(requiredElements[i])) return false;
			}
			return true;
		}
	}
}
