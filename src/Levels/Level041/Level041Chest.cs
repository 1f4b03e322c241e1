/*
 * Gives the chest DragBehaviour dragging, which the chest entity turns off once the chest is
 * opened.
 */
using Game.Behaviours;

namespace Game.Levels.Level041
{
    public class Level041Chest : DragBehaviour
    {
        
    }
}
