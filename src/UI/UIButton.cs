/*
 * Press feedback for buttons: on pointer down the object scales to 1.2 on x and y over 0.1s, on
 * release it scales back to one, and each click plays a sound.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.UI
{
	public class UIButton : CacheBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
	{
		private static Vector3 normalScale = Vector3.one;
		private static Vector3 downScale = new Vector3(1.2f, 1.2f, 1.0f);

		public void OnPointerClick(PointerEventData eventData)
		{
			AudioManager.Instance.PlaySound("UIButtonClick");
		}

		public void OnPointerDown(PointerEventData eventData)
		{
			// Killing the running tween first stops a down and an up scale from animating against
			// each other on quick taps.
			_transform.DOKill();
			_transform.DOScale(downScale, 0.1f);
		}

		public void OnPointerUp(PointerEventData eventData)
		{
			_transform.DOKill();
			_transform.DOScale(normalScale, 0.1f);
		}
	}
}
