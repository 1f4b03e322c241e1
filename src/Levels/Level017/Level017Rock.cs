/*
 * A draggable rock with no behaviour of its own beyond DragBehaviour.
 */
using Game.Behaviours;

namespace Game.Levels.Level017
{
    public class Level017Rock : DragBehaviour
    {
    }
}
