/*
 * Opens the configured url through Application.OpenURL when clicked.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.UI
{
	public class UIExternalLink : MonoBehaviour, IPointerClickHandler
	{
		public string url;
		
		public void OnPointerClick(PointerEventData eventData)
		{
			Application.OpenURL(url);
		}
	}
}
