/*
 * Sets a TextMeshPro label by formatting the localized LevelID text with the current level's id.
 * It refreshes only when enabled, not on language changes.
 */
using Game.Managers;
using TMPro;
using UnityEngine;

namespace Game.UI.Inventory
{
	public class UILevelIdLabel : MonoBehaviour
	{
		private static string _translationKey = "LevelID";

		private TextMeshProUGUI _textComponent;

		private void Awake()
		{
			_textComponent = GetComponent<TextMeshProUGUI>();
		}

		private void OnEnable()
		{
			UpdateLabel();
		}

		private void UpdateLabel()
		{
			_textComponent.text = string.Format(LanguageManager.Instance.GetValue(_translationKey), GameManager.Instance.GetCurrentLevelController().GetLevelData().id);
		}
	}
}
