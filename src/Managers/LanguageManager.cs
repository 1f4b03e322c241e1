/*
 * Reads and changes the player's language, which is kept in GameManager's preferences, and fetches
 * strings for it from Translations. A change is saved at once and announced with
 * ChangeLanguageEvent so listeners can refresh their text.
 */
using UnityEngine;

namespace Game.Managers {
    public class LanguageManager : MonoBehaviour {

        private static LanguageManager _instance;
        public static LanguageManager Instance { get {

            if (_instance == null) {

                _instance = (LanguageManager) FindObjectOfType(typeof(LanguageManager));
            }

            return _instance;
        }}

        public string GetValue(string key) {
            return Translations.GetValue(GameManager.Instance.GetPreferencesData().language, 0, key);
        }

        public void ChangeLanguage(SystemLanguage language) {
            GameManager.Instance.GetPreferencesData().language = language;
            GameManager.Instance.GetPreferencesData().Save();

            EventsManager.Instance.TriggerEvent(new ChangeLanguageEvent());
        }

        /// <summary>
        /// Maps Russian, Ukrainian and Belarusian to Russian and every other language to English,
        /// the same grouping Translations.GetValue uses to pick a table.
        /// </summary>
        public SystemLanguage NormalizeLanguage(SystemLanguage language) {
            switch (language) {
                case SystemLanguage.Russian:
                case SystemLanguage.Ukrainian:
                case SystemLanguage.Belarusian:
                    return SystemLanguage.Russian;
                default:
                    return SystemLanguage.English;
            }
        }
    }
}
