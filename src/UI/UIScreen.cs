/*
 * Base for screens. In Awake it announces itself through a RegisterScreenEvent, Show and Hide
 * toggle its GameObject, and type tells listeners which screen it is.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI
{
	public class UIScreen : MonoBehaviour
	{
		public enum Type
		{
			Menu,
			Game,
			Loading
		}

		public Type type;
		
		private void Awake()
		{
			EventsManager.Instance.TriggerEvent(new RegisterScreenEvent {screen = this});
		}

		public void Show()
		{
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}
	}
}
