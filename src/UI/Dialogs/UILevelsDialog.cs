/*
 * Fills the levels dialog with one button per playable level, each button loaded with its
 * LevelData, and closes the dialog through UIManager.
 */
using System.Collections.Generic;
using UnityEngine;
using Game.Components;
using Game.Managers;
using Game.Data;


namespace Game.UI.Dialogs {
    public class UILevelsDialog : UIDialog {
    	public Transform levelButtonsContainer;
        public GameObject levelButtonPrefab;

        /// <summary>
        /// Creates buttons only for the first maxLevelId levels, before base.Awake moves the dialog
        /// offscreen.
        /// </summary>
        public override void Awake() {
            List<LevelData> levels = GameManager.Instance.levels;
            for (int i = 0; i < GameManager.Instance.maxLevelId; ++i) {
                var obj = Instantiate(levelButtonPrefab, levelButtonsContainer, false);
                obj.GetComponent<UILevelButton>().Load(levels[i]);
            }
            base.Awake();
        }

        public void Continue() {
            UIManager.Instance.HideDialog();
        }
    }
}
