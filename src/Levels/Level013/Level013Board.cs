/*
 * If the board is released at its required position along its drag axis, it disables its own
 * collider and the parent's. It then slides its drag target to the fixed targetX and targetY over
 * 0.3 s. Other releases do nothing here.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level013
{
    public class Level013Board : DragBehaviour
    {
        public float targetX;
        public float targetY;
        public Collider2D parentCollider;
        public Position requiredPosition;

        public override void OnPointerUpEvent()
        {
            // Only the axis the board drags along is tested against requiredPosition.
            if ((dragDirection == Direction.Horizontal && GetHorizontalPosition().Equals(requiredPosition))
                || dragDirection == Direction.Vertical && GetVerticalPosition().Equals(requiredPosition))
            {
                _collider2D.enabled = false;
                parentCollider.enabled = false;
                
                dragTarget.DOLocalMoveX(targetX, 0.3f);
                dragTarget.DOLocalMoveY(targetY, 0.3f);
            }
        }
    }
}
