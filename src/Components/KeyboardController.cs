/*
 * Collects a typed code, shows it on a TextMesh, and checks it once its length equals that of
 * validPassword. A match raises KeyboardSuccessEvent and hides the keyboard. A mismatch locks
 * input, raises KeyboardErrorEvent and runs a coroutine that fades the text out, shows the
 * localized error text, fades it in, waits, fades it out, clears it and unlocks. Show and Hide
 * tween the keyboard's position and scale. The events and the builder are created in Start, so the
 * other methods need Start to have run.
 */
namespace Game.Components {
    using System.Text;
    using System.Collections;
    using DG.Tweening;
    using Managers;
    using Behaviours;
    using UnityEngine;

    public class KeyboardController : CacheBehaviour {
        public TextMesh textMesh;
        public string validPassword;
        private string _currentPassword;
        private StringBuilder _stringBuilder;
        private KeyboardSuccessEvent _successEventData;
        private KeyboardErrorEvent _errorEventData;
        private KeyboardHideEvent _hideEventData;
        private KeyboardShowEvent _showEventData;
        /// <summary>
        /// A copy of the text color taken in Start; the fade steps change its alpha and write it
        /// back.
        /// </summary>
        private Color _color;
        /// <summary>
        /// Set while the error sequence runs; EnterChar and RemoveChar refuse input until it
        /// clears.
        /// </summary>
        private bool _locked;

        public override void Start() {
            base.Start();
            _successEventData = new KeyboardSuccessEvent();
            _errorEventData = new KeyboardErrorEvent();
            _hideEventData = new KeyboardHideEvent();
            _showEventData = new KeyboardShowEvent();
            _stringBuilder = new StringBuilder();
            _color = textMesh.color;
        }

        public void Show() {
            // Killing running tweens first stops a Show from fighting an unfinished Hide.
            _transform.DOKill();
            _transform.DOLocalMoveY(0f, 1.0f).SetEase(Ease.OutQuad);
            _transform.DOScale(Vector3.one, 1.0f);
            EventsManager.Instance.TriggerEvent(_showEventData);
            AudioManager.Instance.PlaySound("KeyboardShow");
        }
        public void Hide() {
            _transform.DOKill();
            _transform.DOLocalMoveY(15f, 0.6f).SetEase(Ease.InQuad);
            // KeyboardHideEvent fires only when the 1 second scale tween ends, after the 0.6
            // second move has finished.
            _transform.DOScale(Vector3.one * 1.8f, 1.0f).OnComplete(() => {
                EventsManager.Instance.TriggerEvent(_hideEventData);
            });
            AudioManager.Instance.PlaySound("KeyboardHide");
        }

        public bool EnterChar(string chr) {
            if (!_locked) {
                // The builder is rebuilt from _currentPassword each time, which leaves it holding
                // the current text for RemoveChar.
                _stringBuilder.Remove(0, _stringBuilder.Length);
                if (_currentPassword != null) {
                    if (_currentPassword.Equals(LanguageManager.Instance.GetValue("KeyboardError"))) {
                        _currentPassword = _stringBuilder.ToString();
                    }
                }
                _stringBuilder.Append(_currentPassword);
                _stringBuilder.Append(chr);
                _currentPassword = _stringBuilder.ToString();
                // The code is checked only at exact length; e.g. for a four-character password the
                // fourth key decides.
                if (_currentPassword.Length == validPassword.Length) {
                    if (_currentPassword.Equals(validPassword)) {
                        EventsManager.Instance.TriggerEvent(_successEventData);
                        Hide();
                    } else {
                        _locked = true;
                        EventsManager.Instance.TriggerEvent(_errorEventData);
                        StartCoroutine(ShowErrorMessageRoutine());
                    }
                }
                OnPasswordUpdate();
                return true;
            }
            return false;
        }
        public void Cleanup() {
            _stringBuilder.Remove(0, _stringBuilder.Length);
            _currentPassword = _stringBuilder.ToString();
            OnPasswordUpdate();
        }
        public bool RemoveChar() {
            // Returns false and changes nothing while locked or when there is nothing to delete.
            if (!_locked && _stringBuilder.Length > 0) {
                _stringBuilder.Remove(_stringBuilder.Length - 1, 1);
                _currentPassword = _stringBuilder.ToString();
                OnPasswordUpdate();
                return true;
            }
            return false;
        }

        private void OnPasswordUpdate() {
            textMesh.text = _currentPassword;
        }
        private IEnumerator ShowErrorMessageRoutine() {
            // Each pass lowers alpha by 0.1 after 0.04 seconds, so a fade takes about ten passes,
            // roughly 0.4 seconds.
            while (textMesh.color.a > 0f) {
                yield return new WaitForSeconds(0.04f);
                _color.a -= 0.1f;
                textMesh.color = _color;
            }
            Cleanup();
            _currentPassword = LanguageManager.Instance.GetValue("KeyboardError");
            OnPasswordUpdate();
            AudioManager.Instance.PlaySound("KeyboardError");
            while (textMesh.color.a < 1f) {
                yield return new WaitForSeconds(0.04f);
                _color.a += 0.1f;
                textMesh.color = _color;
            }
            yield return new WaitForSeconds(1f);
            while (textMesh.color.a > 0f) {
                yield return new WaitForSeconds(0.04f);
                _color.a -= 0.1f;
                textMesh.color = _color;
            }
            Cleanup();
            // Alpha returns to full and the lock lifts only after the error text has faded out and
            // been cleared.
            _color.a = 1f;
            textMesh.color = _color;
            _locked = false;
        }
    }
}
