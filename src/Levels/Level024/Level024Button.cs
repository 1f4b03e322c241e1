/*
 * Forwards a pointer click on this object to its cell, turning the cell left when leftDirection is
 * set and right otherwise.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level024
{
    public class Level024Button : MonoBehaviour, IPointerClickHandler
    {
        public Level024Cell cell;
        public bool leftDirection;


        public void OnPointerClick(PointerEventData eventData)
        {
            if (leftDirection)
            {
                cell.TurnLeft();
            }
            else
            {
                cell.TurnRight();
            }
        }
    }
}
