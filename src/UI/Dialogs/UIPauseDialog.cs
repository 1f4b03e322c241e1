/*
 * Pause dialog actions: resume, leave to the menu, skip or restart. Leave, skip and restart are
 * sent as events that GameManager handles.
 */
using UnityEngine;
using Game.Managers;


namespace Game.UI.Dialogs {
    public class UIPauseDialog : UIDialog {
        public GameObject videoAdsIcon;

        public override void Show(System.Action callback = null) {
            // The video icon is visible only if a rewarded video is already loaded when the dialog
            // opens.
            videoAdsIcon.SetActive(AdsManager.Instance.IsRewardedVideoLoaded());
            base.Show(callback);
        }
        
        public void Continue() {
            UIManager.Instance.HideDialog();
        }

        public void Menu() {
            UIManager.Instance.HideDialog();
            EventsManager.Instance.TriggerEvent(new LeaveLevelEvent());
        }

        /// <summary>
        /// Skip and Restart leave the dialog open; GameManager's load path hides it instantly while
        /// the gates are closed.
        /// </summary>
        public void Skip() {
            EventsManager.Instance.TriggerEvent(new SkipLevelEvent());
        }

        public void Restart() {
            EventsManager.Instance.TriggerEvent(new RestartLevelEvent());
        }
    }
}
