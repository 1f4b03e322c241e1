/*
 * Tapping this element tells UIManager to complete the current tutorial state.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI.Tutorial
{
	public class UITutorialContinue : MonoBehaviour, IPointerClickHandler
	{
		public void OnPointerClick(PointerEventData eventData)
		{
			UIManager.Instance.CompleteTutorialState();
		}
	}
}
