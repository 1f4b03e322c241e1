/*
 * A press-and-hold stone button for one colour. Pressing moves it down and offers its colour to
 * the controller. Releasing moves it back up and enters the pending colour, so holding two buttons
 * at once enters one Purple.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level030
{
    public class Level030StoneButton : Game.Behaviours.CacheBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Vector3 downPosition;
        public Vector3 upPosition;
        public Level030Controller.PuzzleColor color;
        public Level030Controller controller;

        public void OnPointerDown(PointerEventData eventData)
        {
            // The click sound plays only when no colour is pending yet, that is, for the first of
            // several held buttons.
            if (controller.GetPerformedColor() == Level030Controller.PuzzleColor.None)
            {
                Game.Managers.AudioManager.Instance.PlaySound("Button");
            }
            
            // Running tweens on the transform are killed first, so a press and a release never
            // move the button at the same time.
            DG.Tweening.DOTween.Kill(_transform);
            _transform.DOLocalMoveY(downPosition.y, 0.13f);
            controller.PerformColor(color);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            DG.Tweening.DOTween.Kill(_transform);
            _transform.DOLocalMoveY(upPosition.y, 0.13f);
            controller.EnterColor();
        }
    }
}
