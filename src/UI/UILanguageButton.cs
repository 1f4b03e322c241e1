/*
 * Language picker button. A click asks LanguageManager to switch to this button's language, and
 * the mark shows only while the saved preference equals that language.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.UI
{
	public class UILanguageButton : MonoBehaviour, IPointerClickHandler
	{
		public GameObject mark;
		public SystemLanguage language;

		private void Start()
		{
			EventsManager.Instance.AddListener<ChangeLanguageEvent>(OnLanguageChanged);
			
			// Passing null sets the initial mark; the handler ignores its event argument.
			OnLanguageChanged(null);
		}

		private void OnLanguageChanged(ChangeLanguageEvent eventData)
		{
			if (GameManager.Instance.GetPreferencesData().language == language)
			{
				mark.SetActive(true);
			}
			else
			{
				mark.SetActive(false);
			}
		}
		
		public void OnPointerClick(PointerEventData eventData)
		{
			LanguageManager.Instance.ChangeLanguage(language);
		}
	}
}
