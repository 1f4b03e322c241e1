/*
 * Stone button that presses down and, on release, rotates one of the two digit circles through the
 * controller. Input is ignored while the controller reports it is blocked, and _pushed makes a
 * release count only after an accepted press.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level044
{
    public class Level044Button : CacheBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public float downPositionY;
        public Level044Controller controller;
        public Level044Controller.CircleType type;
        bool _pushed;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!controller.Blocked())
            {
                AudioManager.Instance.PlaySound("Stone");
                _transform.DOKill();
                _transform.DOLocalMoveY(downPositionY, 0.13f);
                _pushed = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!controller.Blocked() && _pushed)
            {
                _transform.DOKill();
                _transform.DOLocalMoveY(-3.8f, 0.13f);
                controller.RotateCircle(type);
            }
            // Cleared on every release, including one that arrives while blocked, so a stale press
            // cannot trigger a later rotation.
            _pushed = false;
        }
    }
}
