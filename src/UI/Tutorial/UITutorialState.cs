/*
 * Serializable tutorial step, edited as a name plus a prefab. The controller assigns the instance
 * and its CanvasGroup after instantiating it, and both setters keep only the first non-null value.
 * Show and Hide fade the CanvasGroup's alpha over 0.5s with DOTween, and they require those two
 * assignments to have happened.
 */
using System;
using DG.Tweening;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Tutorial
{
	[Serializable]
	public class UITutorialState
	{
		public string name;
		public GameObject prefab;

		private GameObject _state;
		private CanvasGroup _canvasGroupComponent;

		public GameObject state
		{
			get { return _state; }

			set
			{
				// Write-once: once a value is held, later assignments are ignored.
				if (_state == null)
				{
					_state = value;
				}
			}
		}

		public CanvasGroup canvasGroupComponent
		{
			get { return _canvasGroupComponent; }

			set
			{
				if (_canvasGroupComponent == null)
				{
					_canvasGroupComponent = value;
				}
			}
		}

		public void Show()
		{
			// Killing tweens on the CanvasGroup stops a pending fade-out, whose completion would
			// otherwise deactivate the state right after it is shown.
			DOTween.Kill(_canvasGroupComponent);
			_state.SetActive(true);
			_canvasGroupComponent.DOFade(1.0f, 0.5f);
		}

		public void Hide(bool instant = false)
		{
			if (!instant)
			{
				DOTween.Kill(_canvasGroupComponent);
				// The object is deactivated only after the fade finishes, so the fade stays
				// visible.
				_canvasGroupComponent.DOFade(0.0f, 0.5f).OnComplete(delegate { _state.SetActive(false); });
			}
			else
			{
				// The instant path sets alpha to 0 so a later Show fades in from transparent.
				_canvasGroupComponent.alpha = 0.0f;
				_state.SetActive(false);
			}
		}
	}
}
