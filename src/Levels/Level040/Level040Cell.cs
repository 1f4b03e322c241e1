/*
 * One board cell that holds at most one item. Its links to neighbours are indexed by six
 * directions, and its power state decides whether Level040Field shows its sprite.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level040
{
    public class Level040Cell : CacheBehaviour
    {
        public Level040Item item;
        public PowerState state;
        /// <summary>
        /// Indexed by (int)Direction, with null where no neighbour exists.
        /// </summary>
        public Level040Cell[] links = new Level040Cell[6];

        public bool ContainsItem()
        {
            return item != null;
        }

        public bool SetItem(Level040Item targetItem)
        {
            // An occupied cell refuses the new item and keeps its current one.
            if (item != null)
                return false;

            item = targetItem;
            return true;
        }

        public Level040Item GetItem()
        {
            return item;
        }

        public void ExtractItem()
        {
            item = null;
        }

        public void TurnOff()
        {
            _spriteRenderer.enabled = false;
        }

        public void TurnOn()
        {
            _spriteRenderer.enabled = true;
        }

        public enum Direction
        {
            Top, LeftTop, LeftBottom, Bottom, RightBottom, RightTop
        }

        public enum PowerState
        {
            TurnedOff, TurnedOn, AlwaysTurnedOn
        }

        public bool CanConnect(Direction fromDirection)
        {
            // The neighbour's side that faces back is three steps round. Top(0) maps to Bottom(3),
            // and RightBottom(4) wraps to LeftTop(1). The result is true only if this cell's item
            // is open on that side.
            Direction toDirection = (Direction)Mathf.Repeat((int)fromDirection + 3, 6);
            if (GetItem() != null)
                if (GetItem().DirectionOpened(toDirection))
                    return true;
            return false;
        }
    }
}
