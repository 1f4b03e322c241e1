/*
 * Hidden stone in a pair-matching puzzle. A click disables its collider, fades it to full opacity
 * and, once it is visible, reports to the controller. The controller then calls either Apply,
 * which marks it activated and turns it green before asking for a puzzle check, or Deactivate,
 * which fades it back out and re-enables clicking.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level045
{
    public class Level045Cell : MonoBehaviour, IPointerClickHandler
    {
        SpriteRenderer _renderer;
        Collider2D _collider;

        static Color32 greenColor = new Color32(65, 150, 31, 255);
        bool _activated;
        public Level045Controller controller;
        public Level045Cell linkedCell;

        private void Start()
        {
            // Components are cached in Start, so the other methods must not run before it.
            _renderer = GetComponent<SpriteRenderer>();
            _collider = GetComponent<Collider2D>();
        }

        public void Disable()
        {
            _collider.enabled = false;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Cancels a fade-out still running from a failed match.
            _renderer.DOKill();
            _collider.enabled = false;
            _renderer.DOFade(1, 0.2f).OnComplete(OnFadeComplete);
            AudioManager.Instance.PlaySound("PushRock");
        }

        void OnFadeComplete()
        {
            controller.ActivateCell(this);
        }

        public void Apply()
        {
            _renderer.DOKill();
            _activated = true;
            _renderer.DOColor(greenColor, 0.5f).OnComplete(() =>
            {
                controller.CheckPuzzle();
            });
        }

        public void Deactivate()
        {
            _renderer.DOKill();
            _activated = false;
            _renderer.DOFade(0, 0.2f).OnComplete(() =>
            {
                // Clicking resumes only after the cell is fully hidden again.
                _collider.enabled = true;
            });
        }

        public bool Activated()
        {
            return _activated;
        }
    }
}
