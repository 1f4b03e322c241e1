/*
 * Player settings stored in PlayerPrefs under "Game." keys, with enums and bools written as ints;
 * Save and Load have to use the same keys.
 */
namespace Game.Data {
    using System;
    using Game.Managers;
    using UnityEngine;

    [Serializable]
    public class PreferencesData {

        public AudioManager.State soundState;
        public AudioManager.State vibrationState ;
        public SystemLanguage language;
        public bool rated;
        public bool showTutorial;
        public int rateLevel;

        public void Save() {
            // Enums are stored by position, so reordering AudioManager.State changes what saved
            // values mean.
            PlayerPrefs.SetInt("Game.Language", Convert.ToInt32(language));
            PlayerPrefs.SetInt("Game.SoundsEnabled", Convert.ToInt32(soundState));
            PlayerPrefs.SetInt("Game.VibrationsEnabled", Convert.ToInt32(vibrationState));
            PlayerPrefs.SetInt("Game.Rated", Convert.ToInt32(rated));
            PlayerPrefs.SetInt("Game.RateLevel", rateLevel);
            PlayerPrefs.SetInt("Game.ShowTutorial", Convert.ToInt32(showTutorial));
        }
        /// <summary>
        /// Defaults when nothing is saved: the system language as normalized by LanguageManager,
        /// sound and vibration Playing, not rated, rateLevel 25, and the tutorial shown.
        /// </summary>
        public void Load() {
            language = (SystemLanguage) PlayerPrefs.GetInt("Game.Language", Convert.ToInt32(LanguageManager.Instance.NormalizeLanguage(Application.systemLanguage)));
            soundState = ((AudioManager.State) PlayerPrefs.GetInt(
                "Game.SoundsEnabled", 
                Convert.ToInt32(AudioManager.State.Playing)
            ));
            vibrationState = ((AudioManager.State) PlayerPrefs.GetInt(
                "Game.VibrationsEnabled", 
                Convert.ToInt32(AudioManager.State.Playing)
            ));
            // Any non-zero saved int reads back as true.
            rated = Convert.ToBoolean(PlayerPrefs.GetInt("Game.Rated", Convert.ToInt32(false)));
            rateLevel = PlayerPrefs.GetInt("Game.RateLevel", 25);
            showTutorial = Convert.ToBoolean(PlayerPrefs.GetInt("Game.ShowTutorial", Convert.ToInt32(true)));
        }
    }
}
