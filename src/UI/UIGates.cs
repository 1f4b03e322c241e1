/*
 * Two gate panels that slide in to cover the screen and slide away to reveal it. Close plays a
 * sound, shows the next hint, locks the gates and animates them shut, then runs its callback. A
 * click calls Open only after Unlock clears the lock and shows the continue prompt. Open slides
 * the panels back, runs its callback, then deactivates them. The graphic's enabled flag controls
 * whether it catches pointer input: on while the gates are closed, off once they open.
 */
using System;
using DG.Tweening;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI
{
	public class UIGates : MaskableGraphic, IPointerClickHandler
	{
		public GameObject continueLabel;
		public GameObject continuePointer;
		public RectTransform gateTop;
		public RectTransform gateBottom;
		public TextMeshProUGUI hintLabel;
		public string[] hints;

		/// <summary>
		/// Set by Close and cleared by Unlock; while it is true, clicks do nothing. It starts
		/// false.
		/// </summary>
		private bool _locked;
		/// <summary>
		/// Starts at 0 and is advanced before the first display, so with three hints the first
		/// Close shows index 1.
		/// </summary>
		private int _currentHintID;
		
		#region Events
		public void OnPointerClick(PointerEventData eventData)
		{
			Continue();
		}
		#endregion
		
		#region Init & Destruction
		protected override void Awake()
		{
			UIManager.Instance.SetGates(this);
		}
		
		#endregion

		#region Public Receivers
		public void Continue()
		{
			if (!_locked)
			{
				Open();
			}
		}

		public void Unlock()
		{
			_locked = false;
			continueLabel.SetActive(true);
			continuePointer.SetActive(true);
			
			AudioManager.Instance.PlaySound("UINotification");
		}
		#endregion

		public void Close(Action callback = null)
		{
			AudioManager.Instance.PlaySound("UISliding");

			NextHint();
			
			continueLabel.SetActive(false);
			continuePointer.SetActive(false);

			// Re-enabling the graphic lets it catch clicks and block input beneath the closed
			// gates; Open disables it again.
			enabled = true;

			_locked = true;
			
			// Any running open tween is stopped so it cannot keep moving the panels or deactivate
			// them mid-close.
			gateTop.DOKill();
			gateBottom.DOKill();
			gateTop.gameObject.SetActive(true);
			gateBottom.gameObject.SetActive(true);
			gateTop.DOAnchorPos(new Vector2(0, -590), 0.8f);
			// The callback waits for the bottom gate, which has the same 0.8s duration as the top
			// one.
			gateBottom.DOAnchorPos(new Vector2(0, 825), 0.8f).OnComplete(delegate()
			{
				if (callback != null)
				{
					callback();
				}
			});
		}

		public void Open(Action callback = null)
		{
			AudioManager.Instance.PlaySound("UISliding");

			enabled = false;
			
			gateTop.DOKill();
			gateBottom.DOKill();
			gateTop.DOAnchorPos(Vector2.zero, 0.8f);
			gateBottom.DOAnchorPos(Vector2.zero, 0.8f).OnComplete(delegate()
			{
				// The callback runs before the panels are deactivated.
				if (callback != null)
				{
					callback();
				}
				
				gateTop.gameObject.SetActive(false);
				gateBottom.gameObject.SetActive(false);
			});
		}

		public void NextHint()
		{
			_currentHintID++;
			UpdateHint();
		}

		public void PrevHint()
		{
			_currentHintID--;
			UpdateHint();
		}
		
		#region Util

		private void UpdateHint()
		{
			// Wraps the index at both ends: with three hints, 3 becomes 0 and −1 becomes 2.
			if (_currentHintID >= hints.Length)
			{
				_currentHintID = 0;
			}
			else if (_currentHintID < 0)
			{
				_currentHintID = hints.Length - 1;
			}

			// Shows the localized "Hint" prefix followed by the localized text for the current
			// hint key.
			hintLabel.text = $"{LanguageManager.Instance.GetValue("Hint")}: {LanguageManager.Instance.GetValue(hints[_currentHintID])}";
		}

		#endregion

		#region Uty

		protected override void UpdateGeometry()
		{
			
		}

		#endregion	
	}
}
