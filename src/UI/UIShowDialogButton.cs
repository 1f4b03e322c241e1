/*
 * On click, asks UIManager to show the dialog of the configured type.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI
{
	public class UIShowDialogButton : MonoBehaviour, IPointerClickHandler
	{
		public UIDialog.Type type;

		public void OnPointerClick(PointerEventData eventData)
		{
			UIManager.Instance.ShowDialog(type);
		}
	}
}
