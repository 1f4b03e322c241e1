/*
 * A draggable object that snaps to one of three horizontal slots when released. When the slot
 * differs from the last one, it shrinks a sphere, swaps the symbol sprite and grows the sphere
 * back. Slot detection, the drag target and the limits come from DragBehaviour. prevPosition keeps
 * the last slot, so a release in the same slot only snaps.
 */
using Game.Behaviours;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level036
{
    public class Level036Holocron : DragBehaviour
    {
        public SpriteRenderer symbolRenderer;
        public Transform sphere;
        public Sprite[] symbols;

        /// <summary>
        /// Starts as Right, so a first release in the right slot changes no symbol.
        /// </summary>
        private Position prevPosition = Position.Right;

        public override void OnPointerUpEvent()
        {
            // Left and right snap to the horizontal limits and middle snaps to x 0.05, each over
            // 0.2 seconds.
            switch (GetHorizontalPosition())
            {
                case Position.Left:
                {
                    dragTarget.DOLocalMoveX(horizontalLimits[0], 0.2f);
                    break;
                }
                case Position.Middle:
                {
                    dragTarget.DOLocalMoveX(0.05f, 0.2f);
                    break;
                }
                case Position.Right:
                {
                    dragTarget.DOLocalMoveX(horizontalLimits[1], 0.2f);
                    break;
                }
            }

            if (GetHorizontalPosition() != prevPosition)
            {
                AudioManager.Instance.PlaySound("Wind");
                
                // The slot is read again when the shrink ends and the snap is repeated, so the
                // sprite matches the target's slot at that moment. Right uses symbols[0], Middle
                // symbols[1] and Left symbols[2], so at least three sprites are needed.
                sphere.DOScale(Vector3.one * 0.6f, 0.2f).OnComplete(() =>
                {
                    switch (GetHorizontalPosition())
                    {
                        case Position.Left:
                        {
                            dragTarget.DOLocalMoveX(horizontalLimits[0], 0.2f);
                            symbolRenderer.sprite = symbols[2];
                            break;
                        }
                        case Position.Middle:
                        {
                            dragTarget.DOLocalMoveX(0.05f, 0.2f);
                            symbolRenderer.sprite = symbols[1];
                            break;
                        }
                        case Position.Right:
                        {
                            dragTarget.DOLocalMoveX(horizontalLimits[1], 0.2f);
                            symbolRenderer.sprite = symbols[0];
                            break;
                        }
                    }

                    sphere.DOScale(Vector3.one, 0.2f);
                });

                // Recorded at release, before the delayed swap runs.
                prevPosition = GetHorizontalPosition();
            }
        }

        public override void OnPointerDownEvent()
        {
            // Pressing stops the snap tweens on the drag target so they do not pull against the
            // new drag.
            DOTween.Kill(dragTarget);
        }
    }
}
