/*
 * A slider that moves left or right at one unit per second, kept between borderLeft and
 * borderRight. After every move it asks the controller to check all signals.
 */
using UnityEngine;

namespace Game.Levels.Level033
{
    public class Level033Signal : Game.Behaviours.CacheBehaviour
    {
        public enum Direction
        {
            Left,
            Right
        }

        public float requiredPosition;
        public float borderLeft;
        public float borderRight;
        public Level033Controller controller;

        private Vector3 _localPosition;

        public void Tune(Direction direction)
        {
            _localPosition = _transform.localPosition;

            float speed = 1f;
            if (direction.Equals(Direction.Left))
            {
                speed *= -1;
            }

            // Clamping stops the slider at the borders: holding Right at x equal to borderRight
            // leaves it there.
            _localPosition.x = Mathf.Clamp(_localPosition.x + speed * Time.deltaTime, borderLeft, borderRight);

            _transform.localPosition = _localPosition;
            
            controller.Check();
        }

        /// <summary>
        /// Valid when x is strictly within 0.05 of requiredPosition: for 1.0, any x between 0.95
        /// and 1.05, with both ends excluded.
        /// </summary>
        public bool Valid()
        {
            return _transform.localPosition.x < requiredPosition + 0.05f &&
                   _transform.localPosition.x > requiredPosition - 0.05f;
        }
    }
}
