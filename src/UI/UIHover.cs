/*
 * Full-screen fade overlay. It registers with UIManager and starts inactive. Show activates it and
 * fades the image's alpha to the given opacity, and Hide fades it to zero and then deactivates it.
 * Each runs its callback when its 0.5s tween completes.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI
{
	public class UIHover : MonoBehaviour
	{
		private Image _imageComponent;
		
		private void Awake()
		{
			_imageComponent = GetComponent<Image>();
			
			UIManager.Instance.SetHover(this);
			
			gameObject.SetActive(false);
		}

		public void Show(float opacity, System.Action callback = null)
		{
			// Stops a running Hide, whose completion would otherwise deactivate the overlay right
			// after this Show.
			_imageComponent.DOKill();
			
			_imageComponent.gameObject.SetActive(true);
			_imageComponent.DOFade(opacity, 0.5f).OnComplete(delegate
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void Hide(System.Action callback = null)
		{
			_imageComponent.DOKill();
			
			_imageComponent.DOFade(0.0f, 0.5f).OnComplete(delegate
			{
				// The overlay is deactivated before the callback runs.
				_imageComponent.gameObject.SetActive(false);
				
				if (callback != null)
				{
					callback();
				}
			});
		}
	}
}
