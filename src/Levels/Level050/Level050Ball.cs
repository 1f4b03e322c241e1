/*
 * Defines the ball color set, with None as an extra member, and a ball's color field.
 */
using UnityEngine;

namespace Game.Levels.Level050
{
    public class Level050Ball : MonoBehaviour
    {
        public enum BallColor
        {
            Blue, Green, Red, None
        }
        public BallColor ballColor;
    }
}
