/*
 * Holds the 6x6 grid state for the sliding-block puzzle. It rebuilds an occupancy mask from the
 * blocks' anchor cells, sizes and axes, enables or disables all block colliders as a group, and
 * tests whether the golden block has reached its target cell. A block calls Lock on release, Check
 * once it has snapped, Unlock if the puzzle is unsolved, and GetFieldMask on press to bound its
 * drag.
 */
using UnityEngine;
using DG.Tweening;
using Game.Managers;
using Game.Behaviours;
namespace Game.Levels.Level043
{
    public class Level043Field : MonoBehaviour 
    {
        public static readonly int FIELD_WIDTH = 6;
        public static readonly int FIELD_HEIGHT = 6;

        public Level043Block[] blocks;
        public Level043Block goldenBlock;
        public Collider2D[] blocksColliders;
        public SpriteRenderer shadowRenderer;

        /// <summary>
        /// Row-major occupancy buffer, 1 for a covered cell and 0 for an empty one; it is reused
        /// and returned by reference.
        /// </summary>
        int[] _fieldMask = new int[FIELD_WIDTH * FIELD_HEIGHT];

        private void Start()
        {

        }

        /// <summary>
        /// Rebuilds the mask before returning it, so callers see the current block positions.
        /// </summary>
        public int[] GetFieldMask(Level043Block exclude)
        {
            PerformFieldMask(exclude);
            return _fieldMask;
        }

        private void FitBlocks()
        {
            for (int i = 0; i < blocks.Length; i++)
            {
                int cellY = blocks[i].cellID / FIELD_HEIGHT;
                int cellX = blocks[i].cellID - (cellY * FIELD_HEIGHT);
                blocks[i].transform.localPosition = new Vector3(cellX * 0.87f - 2.088f, cellY * 0.87f - 1.914f, 0);
            }
        }

        public void PerformFieldMask(Level043Block exclude)
        {
            // Clears leftovers from the previous build.
            for (int k = 0; k < _fieldMask.Length; k++)
            {
                _fieldMask[k] = 0;
            }

            for (int i = 0; i < blocks.Length; i++)
            {
                // Skips the block being dragged so its own cells read as free.
                if (exclude != null && exclude.Equals(blocks[i])) continue;
                _fieldMask[blocks[i].cellID] = 1;
                switch (blocks[i].dragDirection)
                {
                    case DragBehaviour.Direction.None: break;
                    case DragBehaviour.Direction.Horizontal:
                        for (int k = 0; k < blocks[i].size; k++)
                        {
                            // Horizontal blocks cover consecutive indices; e.g. anchor 14 with
                            // size 2 marks 14 and 15.
                            _fieldMask[blocks[i].cellID + k] = 1;
                        }
                        break;
                    case DragBehaviour.Direction.Vertical:
                        for (int k = 0; k < blocks[i].size; k++)
                        {
                            // Vertical blocks step one row, 6 indices, per cell; e.g. anchor 14
                            // with size 3 marks 14, 20 and 26.
                            _fieldMask[blocks[i].cellID + FIELD_HEIGHT * k] = 1;
                        }
                        break;
                }
            }
        }

        public void Lock()
        {
            for (int i = 0; i < blocksColliders.Length; i++)
            {
                blocksColliders[i].enabled = false;
            }
        }

        public void Unlock()
        {
            for (int i = 0; i < blocksColliders.Length; i++)
            {
                blocksColliders[i].enabled = true;
            }
        }

        public bool Check()
        {
            // The win occurs only when the golden block's anchor cell is 22; returning true tells
            // the caller to leave the colliders locked.
            if (goldenBlock.cellID == 22)
            {
                shadowRenderer.DOFade(0, 2).SetEase(Ease.InBack).OnComplete(() =>
                {
                    shadowRenderer.gameObject.SetActive(false);
                });
                AudioManager.Instance.PlaySound("Unlock");
                // The field slides up out of view before the level completes.
                transform.DOLocalMoveY(10, 2).SetEase(Ease.InBack).OnComplete(()=> 
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                });
                return true;
            }
            return false;
        }
    }
}
