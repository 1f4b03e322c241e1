/*
 * Keeps the UI's screens and dialogs, which register themselves through events and are hidden as
 * they register, and shows at most one current screen and one current dialog. Other components
 * hand in the tutorial, gates, hover and inventory objects through setters, and game code reaches
 * them through the getters. Switching screens also fades the main theme music in or out. The
 * Escape key closes an open dialog or opens the pause dialog during a game.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Game.Managers;
using Game.UI;
using Game.UI.Inventory;
using Game.UI.Tutorial;


namespace Game.Managers {

    public class UIManager : MonoBehaviour {
        private static UIManager _instance;
        public static UIManager Instance { get {

            if (_instance == null) {

                _instance = (UIManager) FindObjectOfType(typeof(UIManager));
            }

            return _instance;
        }}

        /// <summary>
        /// Escape is handled only in IDLE, which is the field's default value.
        /// </summary>
        private enum State {
            IDLE,
            BUSY
        }

        private UITutorialController _tutorialController;
        private UIGates _gates;
        private UIHover _hover;
        private UIInventory _inventoryController;

        /// <summary>
        /// Filled by the register events. Lookups return the first entry of a type, so a later
        /// registration of the same type is never shown.
        /// </summary>
        private List<UIScreen> _screens = new List<UIScreen>();
        private List<UIDialog> _dialogs = new List<UIDialog>();

        private UIScreen _currentScreen;
        private UIDialog _currentDialog;

        private State _state;

        private void Awake() {

            if (_instance == null) {

                _instance = this;
            }
        }

        /// <summary>
        /// These subscriptions are in place before any dialog's first Update, which is when dialogs
        /// raise RegisterDialogEvent.
        /// </summary>
        private void OnEnable() {
            EventsManager.Instance.AddListener<RegisterScreenEvent>(OnRegisterScreen);
            EventsManager.Instance.AddListener<RegisterDialogEvent>(OnRegisterDialog);
            EventsManager.Instance.AddListener<LoadingCompleteEvent>(OnLoadingComplete);
        }

        public void ResetInventory() {
            if (_inventoryController != null) {
                _inventoryController.Cleanup();
            }
        }

        public void SetTutorialController(UITutorialController controller) {
            _tutorialController = controller;
        }

        public void SetInventoryController(UIInventory inventoryController) {
            _inventoryController = inventoryController;
        }

        public void SetHover(UIHover hover) {
            _hover = hover;
        }

        public void SetGates(UIGates gates) {
            _gates = gates;
        }

        public UIGates GetGates() {
            return _gates;
        }

        public UIInventory GetInventoryController() {
            return _inventoryController;
        }

        public void ShowTutorial(string state) {
            _tutorialController.ShowState(state);
        }

        public void CompleteTutorialState() {
            _tutorialController.HideState();
        }

        private UIScreen GetScreenByType(UIScreen.Type type) {
            for (int i = 0; i < _screens.Count; ++i) {
                if (_screens[i].type.Equals(type)) {
                    return _screens[i];
                }
            }
            return null;
        }

        private UIDialog GetDialogByType(UIDialog.Type type) {
            for (int i = 0; i < _dialogs.Count; ++i) {
                if (_dialogs[i].type.Equals(type)) {
                    return _dialogs[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Registering hides the screen at once, so every screen stays hidden until SwitchScreen
        /// shows it.
        /// </summary>
        private void OnRegisterScreen(RegisterScreenEvent eventData) {
            _screens.Add(eventData.screen);
            eventData.screen.Hide();
        }

        private void OnRegisterDialog(RegisterDialogEvent eventData) {
            _dialogs.Add(eventData.dialog);
            // An instant hide also moves the dialog offscreen and deactivates it.
            eventData.dialog.Hide(true);
        }

        private void OnLoadingComplete(LoadingCompleteEvent eventData) {
            SwitchScreen(UIScreen.Type.Menu);
        }

        /// <summary>
        /// Hides the current screen, then shows the registered screen of the requested type. If
        /// none is registered, _currentScreen becomes null and nothing shows. The Game screen fades
        /// the theme out and Menu fades it in. The callback runs synchronously at the end, not
        /// after any animation.
        /// </summary>
        public void SwitchScreen(UIScreen.Type type, Action callback = null) {
            if (_currentScreen != null) {
                _currentScreen.Hide();
            }
            UIScreen screen = GetScreenByType(type);
            if (screen != null) {
                screen.Show();
            }
            _currentScreen = screen;

            switch (type) {
                case UIScreen.Type.Game:
                    AudioManager.Instance.FadeMainThemeOut();
                    break;
                case UIScreen.Type.Menu:
                    AudioManager.Instance.FadeMainThemeIn();
                    break;
            }
            if (callback != null) {
                callback();
            }
        }

        /// <summary>
        /// The previous dialog slides out while the new one slides in. The hover overlay is shown
        /// with 0.8 even when no dialog of that type is registered.
        /// </summary>
        public void ShowDialog(UI.UIDialog.Type type) {
            if (_currentDialog != null) {
                _currentDialog.Hide(false);
            }
            UIDialog dialog = GetDialogByType(type);
            _currentDialog = dialog;
            if (dialog != null) {
                dialog.Show();
            }

            _hover.Show(0.8f);
        }

        /// <summary>
        /// Does nothing when no dialog is open, and the callback is then never called. Otherwise
        /// the callback goes to the dialog's Hide and runs once the hide finishes.
        /// </summary>
        public void HideDialog(Action callback = null, Boolean instantly = false) {
            if (_currentDialog != null) {
                _currentDialog.Hide(instantly, callback);

                _hover.Hide();
                _currentDialog = null;
            }
        }

        /// <summary>
        /// Escape closes an open dialog first. Only with no dialog open and the Game screen current
        /// does it open the pause dialog.
        /// </summary>
        private void Update() {
            if (Input.GetKeyDown(KeyCode.Escape) && _state == State.IDLE) {
                if (_currentDialog != null) {
                    HideDialog();
                } else if (_currentScreen != null) {
                    switch (_currentScreen.type) {
                        case UIScreen.Type.Game:
                            ShowDialog(UI.UIDialog.Type.Pause);
                            break;
                    }
                }
            }
        }
    }
}
