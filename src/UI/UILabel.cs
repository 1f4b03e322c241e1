/*
 * Localized text label. It listens for ChangeLanguageEvent only while enabled, and it resets its
 * text from translationKey on every enable and every language change.
 */
using Game.Managers;
using TMPro;
using UnityEngine;

namespace Game.UI
{
	public class UILabel : MonoBehaviour
	{
		public string translationKey;
		
		private TextMeshProUGUI _textComponent;
		
		private void Awake()
		{
			_textComponent = GetComponent<TextMeshProUGUI>();
		}

		private void OnEnable()
		{
			// Subscribing in OnEnable and removing the listener in OnDisable keeps the pair
			// balanced across repeated enable and disable cycles.
			EventsManager.Instance.AddListener<ChangeLanguageEvent>(OnLanguageChanged);

			UpdateLabel();
		}

		private void OnDisable()
		{
			// This Unity null check skips removal when the EventsManager object has already been
			// destroyed, for example during scene teardown.
			if (EventsManager.Instance)
			{
				EventsManager.Instance.RemoveListener<ChangeLanguageEvent>(OnLanguageChanged);
			}
		}

		private void OnLanguageChanged(ChangeLanguageEvent eventData)
		{
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			_textComponent.text = LanguageManager.Instance.GetValue(translationKey);
		}
	}
}
