/*
 * Spears dragged vertically through DragBehaviour. On release in the bottom position they disable
 * themselves and settle at verticalLimits.x; otherwise they spring back to verticalLimits.y.
 * Pressing cancels any running settle tween, and the tree reads enabled to know the spears are
 * down.
 */
using DG.Tweening;
using Game.Behaviours;

namespace Game.Levels.Level009 {
    public class Level009Spears : DragBehaviour {
        public override void OnPointerDownEvent () {
            DOTween.Kill (_transform);
        }

        public override void OnPointerUpEvent () {
            DOTween.Kill (_transform);
            if (GetVerticalPosition ().Equals (Position.Bottom)) {
                enabled = false;
                _transform.DOLocalMoveY (verticalLimits.x, 0.4f);
            } else {
                _transform.DOLocalMoveY (verticalLimits.y, 0.4f);
            }
        }
    }
}
