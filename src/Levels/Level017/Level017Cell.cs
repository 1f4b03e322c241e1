/*
 * A click toggles the cell and fades it in or out over 0.2 s. When the fade ends, the cell asks
 * the controller to check the grid. A cell is valid when its on state matches required.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level017
{
    public class Level017Cell : MonoBehaviour, IPointerClickHandler
    {
        private bool _isTurnedOn;
        private SpriteRenderer _renderer;
        private Collider2D _collider;
        public bool required;
        public Level017Controller controller;
        
        private void Start()
        {
            _renderer = GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
        }

        public void Disable()
        {
            _collider.enabled = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // The state flips at once, before the fade, so Valid already reflects the latest click
            // while the tween runs.
            _isTurnedOn = !_isTurnedOn;
            
            // Killing the running fade cancels its completion callback, so a quick second click
            // does not trigger a stale check.
            _renderer.DOKill();
            AudioManager.Instance.PlaySound("PushCell");

            if (_isTurnedOn)
            {
                _renderer.DOFade(1, 0.2f).OnComplete(OnFadeComplete);
            }
            else
            {
                _renderer.DOFade(0, 0.2f).OnComplete(OnFadeComplete);
            }
        }

        private void OnFadeComplete()
        {
            controller.CheckPuzzle();
        }

        public bool Valid()
        {
            return _isTurnedOn == required;
        }
    }
}
