/*
 * Pulling the chain sends the entered colours for checking. It plays a sound and shakes the chain
 * down with a punch tween, and it asks the controller to check the input only when the tween ends.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level030
{
    public class Level030Chain : Game.Behaviours.CacheBehaviour, IPointerClickHandler
    {
        public Level030Controller controller;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Game.Managers.AudioManager.Instance.PlaySound("Chain");

            // The collider stays off for the 0.4-second shake, so repeated clicks cannot send
            // extra submissions.
            _collider2D.enabled = false;
            
            _transform
                .DOPunchPosition(Vector3.down, 0.4f, 0, 0.2f)
                .OnComplete(() =>
                {
                    _collider2D.enabled = true;
                    controller.ApplyInput();
                });
        }
    }
}
