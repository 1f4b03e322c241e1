/*
 * Maps degrees to a swipe direction: DOWN for 45 to 135, RIGHT to 225, UP to 315, and LEFT for
 * anything else.
 */
namespace Game.Helpers {
    public class MathHelper {
        public enum SwipeDirection {
            LEFT, RIGHT, UP, DOWN
        }

        public static SwipeDirection AngleToDirection(float angle) {
            // A boundary goes to the earlier check, e.g. 135 gives DOWN.
            if (angle >= 45f && angle <= 135f) {
                return SwipeDirection.DOWN;
            }
            if (angle >= 135f && angle <= 225f) {
                return SwipeDirection.RIGHT;
            }
            if (angle >= 225f && angle <= 315f) {
                return SwipeDirection.UP;
            }
            return SwipeDirection.LEFT;
        }
    }
}
