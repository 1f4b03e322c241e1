/*
 * A switch ball dragged sideways that snaps to one of three stops on release: left at -0.603, the
 * centre at zeroPositionX, or right at 0.654. The controller checks the combination once the snap
 * ends. Valid compares the drag behaviour's horizontal position with requiredPosition.
 */
using DG.Tweening;

namespace Game.Levels.Level035
{
    public class Level035Ball : Game.Behaviours.DragBehaviour
    {
        public Position requiredPosition;
        public Level035Controller controller;

        private float zeroPositionX = 0.02549362f;
        
        public override void OnPointerUpEvent()
        {
            Game.Managers.AudioManager.Instance.PlaySound("Switch");
            
            float differece = _transform.localPosition.x - zeroPositionX;

            // A release more than 0.3 from centre picks a side: x of -0.4 gives about -0.43 and
            // snaps left, while x of 0.2 gives about 0.17 and snaps back to centre.
            if (differece < -0.3f)
            {
                _transform.DOLocalMoveX(-0.603f, 0.3f).OnComplete(Check);
            }
            else
            {
                if (differece > 0.3f)
                {
                    _transform.DOLocalMoveX(0.654f, 0.3f).OnComplete(Check);
                }
                else
                {
                    _transform.DOLocalMoveX(zeroPositionX, 0.3f).OnComplete(Check);
                }
            }
        }

        public override void OnPointerDownEvent()
        {
            // Stops any running snap, so the drag starts from where the ball is now.
            DG.Tweening.DOTween.Kill(_transform);
        }

        void Check()
        {
            controller.CheckCombination();
        }

        public void TurnOff()
        {
            // Only the collider is turned off, so the ball stops taking input but stays where it
            // is.
            _collider2D.enabled = false;
        }

        public bool Valid()
        {
            return GetHorizontalPosition().Equals(requiredPosition);
        }
    }
}
