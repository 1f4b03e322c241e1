/*
 * A clickable sprite in a press-in-order puzzle that passes each click to its controller, which
 * decides whether the press was right. TurnOn and TurnOff set the colour and toggle the collider,
 * so a lit button takes no clicks until the controller turns it off again.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level022
{
    public class Level022Button : MonoBehaviour, IPointerClickHandler
    {
        public Color colorOn;
        public Color colorOff;

        public Level022Controller controller;
        private SpriteRenderer _renderer2d;
        private Collider2D _collider2d;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            controller.EnterButton(this);
        }

        private void Awake()
        {
            _renderer2d = GetComponent<SpriteRenderer>();
            _collider2d = GetComponent<Collider2D>();
        }
        
        public void TurnOn()
        {
            _renderer2d.color = colorOn;
            _collider2d.enabled = false;
        }

        public void TurnOff()
        {
            _renderer2d.color = colorOff;
            _collider2d.enabled = true;
        }
    }
}
