/*
 * Clickable shield that dips 0.3 units below its resting y and springs back, then re-enables
 * itself and reports the press to the controller. Its collider is off for the whole animation, so
 * a shield can't be entered twice mid-bounce.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level046
{
    public class Level046Shield : MonoBehaviour, IPointerClickHandler
    {
        Collider2D _collider;
        float _defaultYPosition;
        Transform _transform;
        public Level046Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            TurnOff();
            AudioManager.Instance.PlaySound("Shield");
            _transform.DOLocalMoveY(_defaultYPosition - 0.3f, 0.2f).SetEase(Ease.OutExpo).OnComplete(() =>
            {
                _transform.DOLocalMoveY(_defaultYPosition, 0.2f).OnComplete(() =>
                {
                    TurnOn();
                    // The controller may disable this shield again right after it has been turned
                    // on.
                    controller.EnterShield(this);
                });
            });
        }

        private void Start()
        {
            _collider = GetComponent<Collider2D>();
            _transform = transform;
            // Resting height is captured once, so every bounce returns to the starting position.
            _defaultYPosition = _transform.localPosition.y;
        }

        public void TurnOn()
        {
            _collider.enabled = true;
        }

        public void TurnOff()
        {
            _collider.enabled = false;
        }
    }
}
