/*
 * Each click advances the button to its next sprite, wrapping around, and then asks the controller
 * to check the whole set. The button starts at a random sprite and is valid when its index equals
 * requiredIndex.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level016
{
    public class Level016Button : CacheBehaviour, IPointerClickHandler
    {
        public Sprite[] values;
        public int requiredIndex;
        public Level016Controller controller;
        private int _currentValueIndex;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            _currentValueIndex++;
            UpdateState();

            AudioManager.Instance.PlaySound("Button");
            controller.Check();
        }

        public override void Start()
        {
            base.Start();
            // The integer Random.Range excludes the upper bound, so the start is 0 to
            // values.Length - 1. A button can start out already valid.
            _currentValueIndex = Random.Range(0, values.Length);
            UpdateState();
        }

        private void UpdateState()
        {
            // Wraps past the last sprite. With three sprites, clicking at index 2 gives 3, which
            // becomes 0.
            if (_currentValueIndex >= values.Length)
            {
                _currentValueIndex = 0;
            }

            _spriteRenderer.sprite = values[_currentValueIndex];
        }

        public bool Valid()
        {
            return _currentValueIndex == requiredIndex;
        }

        public void TurnOff()
        {
            enabled = false;
        }
    }
}
