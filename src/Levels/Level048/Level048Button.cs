/*
 * Round button that shrinks to 90% while pressed and, on an accepted release, plays a rotate sound
 * and turns its circle through the controller's animated path. Presses and releases are ignored
 * while the controller is blocked, and _pushed ties each release to an accepted press.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level048
{
    public class Level048Button : CacheBehaviour, IPointerDownHandler, IPointerUpHandler
	{
        public Level048Controller controller;
        public int circleId;
        bool _pushed;

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!controller.Blocked())
            {
                _transform.DOKill();
                _transform.DOScale(Vector3.one * 0.9f, 0.13f);
                _pushed = true;
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if (!controller.Blocked() && _pushed)
            {
                // The third argument varies randomly between 0.8 and 1.1 on each press.
                AudioManager.Instance.PlaySound("Rotate", 1, Random.Range(0.8f, 1.1f));
                _transform.DOKill();
                _transform.DOScale(Vector3.one, 0.13f);
                controller.RotateCircle(circleId, false);
            }
            _pushed = false;
        }
    }
}
