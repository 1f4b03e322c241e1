/*
 * Toggle button whose click flips itself and every linked button between the on and off sprites.
 * It then has the controller refresh the pair lights and test for the win.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level047
{
    public class Level047Button : CacheBehaviour, IPointerClickHandler
	{
        public Sprite spriteStateOn;
        public Sprite spriteStateOff;
        /// <summary>
        /// Buttons start on.
        /// </summary>
        bool _on = true;

        public Level047Button[] linkedButtons;
        public Level047Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Toggle();
            // Linked buttons are toggled without their own links, so a click flips exactly this
            // button and its direct links.
            for (int i = 0; i < linkedButtons.Length; i++)
            {
                linkedButtons[i].Toggle();
            }
            controller.UpdatePairs();
            AudioManager.Instance.PlaySound("Click");
        }

        public void Toggle()
        {
            _on = !_on;
            if (_on)
            {
                _spriteRenderer.sprite = spriteStateOn;
            }
            else
            {
                _spriteRenderer.sprite = spriteStateOff;
            }
        }

        public bool IsOn()
        {
            return _on;
        }

        public void TurnOff()
        {
            // Stops further clicks once the puzzle is solved.
            _collider2D.enabled = false;
        }
    }
}
