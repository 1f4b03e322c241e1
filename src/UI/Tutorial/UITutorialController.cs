/*
 * Manages the tutorial overlays. In Awake it instantiates each state's prefab into container,
 * hands the instance and its CanvasGroup to the state and hides it instantly, then registers with
 * UIManager. ShowState looks a state up by name and fades it in only while the showTutorial
 * preference is on. It remembers that state so HideState can fade it out later.
 */
using System.Collections.Generic;
using Game.Managers;
using UnityEngine;

namespace Game.UI.Tutorial
{
	public class UITutorialController : MonoBehaviour
	{
		public List<UITutorialState> states;
		public Transform container;

		private UITutorialState _currentState;

		private void Awake()
		{
			for (var i = 0; i < states.Count; i++)
			{
				// States without a prefab get no instance, so they must never be shown.
				if (states[i].prefab != null)
				{
					var obj = Instantiate(states[i].prefab, container, false);
					states[i].state = obj;
					states[i].canvasGroupComponent = obj.GetComponent<CanvasGroup>();
					states[i].Hide(true);
				}
			}

			UIManager.Instance.SetTutorialController(this);
		}

		private UITutorialState GetStateByName(string name)
		{
			for (var i = 0; i < states.Count; i++)
			{
				// Exact, case-sensitive name match; the first state in the list wins.
				if (states[i].name.Equals(name))
				{
					return states[i];
				}
			}

			return null;
		}

		public void ShowState(string name)
		{
			if (GameManager.Instance.GetPreferencesData().showTutorial)
			{
				var state = GetStateByName(name);

				if (state != null)
				{
					_currentState = state;
					_currentState.Show();
				}
			}
		}

		/// <summary>
		/// Does nothing when no state is current, so extra calls are harmless.
		/// </summary>
		public void HideState()
		{
			if (_currentState != null)
			{
				_currentState.Hide();
				_currentState = null;
			}
		}
	}
}
