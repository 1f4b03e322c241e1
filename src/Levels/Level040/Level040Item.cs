/*
 * A draggable block with openings in the listed directions. When released over a free cell, it
 * leaves its old cell, moves into the new one as its child and triggers a power rebuild. Otherwise
 * it snaps back inside its current parent.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level040
{
    public class Level040Item : DragBehaviour
    {
        public Level040Field field;
        public Level040Cell cell;
        public Level040Cell.Direction[] openedDirections;

        public override void OnPointerDownEvent()
        {
            Vector3 pos = _transform.localPosition;
            // Lifted to z -0.5 while held so it draws above the board.
            pos.z = -0.5f;
            _transform.localPosition = pos;
            AudioManager.Instance.PlaySound("ClickDown");
        }

        public override void OnPointerUpEvent()
        {
            Level040Cell currentCell = field.FindNearestCell(_transform.position);
            // Dropping the block on its own cell counts as occupied, so only the snap back
            // happens.
            if (currentCell != null && !currentCell.ContainsItem())
            {
                // Переносим предмет в новую ячейку
                if (cell != null)
                    cell.ExtractItem();
                currentCell.SetItem(this);
                SetCell(currentCell);
                _transform.SetParent(currentCell.transform);
                field.BuildPowerLine();
            }
            // Runs in both cases, placing the block at its parent's origin just in front: the new
            // cell or the old one.
            _transform.localPosition = Vector3.back * 0.1f;
            AudioManager.Instance.PlaySound("ClickUp");
        }

        public void SetCell(Level040Cell targetCell)
        {
            cell = targetCell;
        }

        public Level040Cell GetCell()
        {
            return cell;
        }

        public bool DirectionOpened(Level040Cell.Direction direction)
        {
            for (int i = 0; i < openedDirections.Length; i++)
            {
                if (openedDirections[i].Equals(direction)) return true;
            }
            return false;
        }
    }
}
