/*
 * Base for modal dialogs that slide vertically with DOTween. A dialog is parked offscreen at local
 * y 1500, shown by moving to y 100, and hidden by moving back and deactivating. Each dialog
 * registers itself with UIManager through RegisterDialogEvent on its first Update.
 */
using UnityEngine;
using DG.Tweening;
using System;
using Game.Managers;


namespace Game.UI {

    public class UIDialog : MonoBehaviour {
        public enum Type {
            Pause,
            Help,
            Rate,
            LastLevel,
            Levels,
            Language,
            Quit
        }

        public Type type;

        private Transform _transform;
        private int _initializeFrame = 0;
        private Boolean _initialized = false;

        public virtual void Awake() {
            _transform = transform;
            // Parks the dialog offscreen and keeps its z.
            _transform.localPosition = new Vector3(0.0f, 1500.0f, _transform.localPosition.z);
        }
        public virtual void Start() {}
        public virtual void OnEnable() {}

        public virtual void Show(Action callback = null) {
            // Kills running tweens first so a pending hide cannot deactivate the object afterward;
            // killed tweens do not fire OnComplete.
            _transform.DOKill();
            gameObject.SetActive(true);
            _transform.DOLocalMoveY(100, 0.3f).SetEase(Ease.OutBack, 1.4f).OnComplete(() => {
                if (callback != null) {callback();}
            });
        }

        public void Hide(bool instantly, Action callback = null) {
            _transform.DOKill();
            // An instant hide deactivates, resets to offscreen and calls back at once. Otherwise
            // the callback runs after the 0.3 second slide.
            if (instantly) {
                gameObject.SetActive(false);
                _transform.localPosition = new Vector3(0.0f, 1500.0f, _transform.localPosition.z);
                if (callback != null) {callback();}
            } else {
                _transform.DOLocalMoveY(1500, 0.3f).OnComplete(() => {
                    gameObject.SetActive(false);
                    if (callback != null) {callback();}
                }).SetEase(Ease.InBack, 1.4f);
            }
        }

        /// <summary>
        /// Registration waits for the first Update so UIManager's OnEnable has subscribed.
        /// UIManager then hides the dialog instantly, which deactivates it, and _initialized
        /// prevents a second registration when the dialog is shown again.
        /// </summary>
        private void Update() {
            if (!_initialized) {
                EventsManager.Instance.TriggerEvent(new RegisterDialogEvent{
                    dialog = this
                });
                _initialized = true;
            }
        }
    }
}
