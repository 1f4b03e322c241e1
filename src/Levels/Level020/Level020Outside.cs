/*
 * A draggable outside view with no behaviour of its own beyond DragBehaviour.
 */
using Game.Behaviours;

namespace Game.Levels.Level020
{
    public class Level020Outside : DragBehaviour
    {
    }
}
