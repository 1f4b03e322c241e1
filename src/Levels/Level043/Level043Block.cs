/*
 * Snaps a sliding block of a 6x6 grid puzzle to whole cells when it is released. When it is
 * pressed, it works out how far it may slide along its single drag axis. On release it locks every
 * block collider through the field, converts its local position to a cell index and tweens onto
 * that cell, then asks the field to check for the win. On press it reads the other blocks'
 * occupancy mask from the field and counts empty cells on each side.
 */
using UnityEngine;
using Game.Behaviours;
using DG.Tweening;

namespace Game.Levels.Level043
{
    public class Level043Block : DragBehaviour
    {
        /// <summary>
        /// Length in cells along the drag direction; the block covers cellID and the next size-1
        /// cells to the right (horizontal) or in higher rows (vertical).
        /// </summary>
        public int size;
        /// <summary>
        /// Anchor cell, row * 6 + column, of the block's lowest or leftmost cell; the field builds
        /// its occupancy mask from it.
        /// </summary>
        public int cellID;
        public Level043Field field;

        public override void OnPointerUpEvent()
        {
            // Disables every block collider so no block can be grabbed while this one is snapping.
            field.Lock();
            // Inverse of the grid mapping x = column * 0.87 - 2.088; e.g. x = 0.522 gives (0.522 +
            // 2.088) / 0.87 = 3, and rounding picks the nearest cell.
            int cellX = Mathf.RoundToInt((transform.localPosition.x + 2.088f) / 0.87f);
            int cellY = Mathf.RoundToInt((transform.localPosition.y + 1.914f) / 0.87f);
            cellID = cellY * Level043Field.FIELD_HEIGHT + cellX;
            switch (dragDirection)
            {
                case Direction.None: break;
                case Direction.Vertical:
                    transform.DOLocalMoveY(cellY * 0.87f - 1.914f, 0.1f).OnComplete(OnPlacingComplete);
                    break;
                case Direction.Horizontal:
                    transform.DOLocalMoveX(cellX * 0.87f - 2.088f, 0.1f).OnComplete(OnPlacingComplete);
                    break;
            }
        }

        /// <summary>
        /// Runs after the snap tween; a solved puzzle keeps the colliders disabled, otherwise input
        /// is restored.
        /// </summary>
        private void OnPlacingComplete()
        {
            if (!field.Check())
            {
                field.Unlock();
            }
        }

        public override void OnPointerDownEvent()
        {
            // Stops any tween still moving this block so the drag starts from its current
            // position.
            transform.DOKill();
            // The mask excludes this block, so its own cells count as free; the array is the
            // field's shared buffer, rebuilt on every call.
            int[] mask = field.GetFieldMask(this);
            int cellY = cellID / Level043Field.FIELD_HEIGHT;
            int cellX = cellID - (cellY * Level043Field.FIELD_HEIGHT);
            int freeCells = 0;
            float leftLimit = 0;
            float rightLimit = 0;
            switch (dragDirection)
            {
                case Direction.None: break;
                case Direction.Vertical:
                    freeCells = 0;
                    // Walks down from the row below the block until the first occupied cell or the
                    // grid edge.
                    for (int i = cellY - 1; i >= 0; i--)
                    {
                        if (mask[i * Level043Field.FIELD_HEIGHT + cellX] == 0)
                        {
                            freeCells++;
                        }
                        else break;
                    }
                    // Lower bound is the current y minus one cell step per free cell; e.g. two
                    // free rows below gives y - 1.74.
                    leftLimit = (transform.localPosition.y - (0.87f * freeCells));

                    freeCells = 0;
                    // Starts at the first row past the block's far end, cellY + size.
                    for (int i = cellY + size; i < Level043Field.FIELD_HEIGHT; i++)
                    {
                        if (mask[i * Level043Field.FIELD_HEIGHT + cellX] == 0)
                        {
                            freeCells++;
                        }
                        else break;
                    }
                    rightLimit = (transform.localPosition.y + (0.87f * freeCells));
                    // Stored as (lower, upper) in the inherited verticalLimits.
                    verticalLimits = new Vector2(leftLimit, rightLimit);
                    break;
                case Direction.Horizontal:
                    freeCells = 0;
                    for (int i = cellX - 1; i >= 0; i--)
                    {
                        if (mask[i + cellY * Level043Field.FIELD_HEIGHT] == 0)
                        {
                            freeCells++;
                        }
                        else break;
                    }
                    leftLimit = (transform.localPosition.x - (0.87f * freeCells));

                    freeCells = 0;
                    // The horizontal scan mirrors the vertical one but is bounded by FIELD_WIDTH.
                    for (int i = cellX + size; i < Level043Field.FIELD_WIDTH; i++)
                    {
                        if (mask[i + cellY * Level043Field.FIELD_HEIGHT] == 0)
                        {
                            freeCells++;
                        }
                        else break;
                    }
                    rightLimit = (transform.localPosition.x + (0.87f * freeCells));
                    horizontalLimits = new Vector2(leftLimit, rightLimit);
                    break;
            }
        }
    }
}
