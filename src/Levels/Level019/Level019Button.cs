/*
 * Each click moves the button to its next state sprite, wrapping around, and asks the controller
 * to recheck the combination. TurnOff disables the collider and fades in the active border.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level019
{
    public class Level019Button : CacheBehaviour, IPointerClickHandler
    {
        public Sprite[] states;
        public SpriteRenderer activeBorder;
        public Level019Controller controller;
        private int _currentIndex;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            _currentIndex++;

            if (_currentIndex >= states.Length)
            {
                _currentIndex = 0;
            }

            _spriteRenderer.sprite = states[_currentIndex];
            AudioManager.Instance.PlaySound("Tap");
            controller.CheckCombination();
        }

        public Sprite GetState()
        {
            // Returns the sprite being shown, so the controller compares sprites rather than
            // indices.
            return _spriteRenderer.sprite;
        }

        public void TurnOff()
        {
            _collider2D.enabled = false;
            activeBorder.gameObject.SetActive(true);
            activeBorder.DOFade(1, 1);
        }
    }
}
