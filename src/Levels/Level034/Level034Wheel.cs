/*
 * A combination wheel. Each drag adds up how far the wheel turned, and on release that total must
 * be within 10 degrees of the next required angle. A match plays a latch sound and moves the
 * pointer to its next position. After the last angle it disables the wheel and completes the level
 * instead. Either way, the wheel turns back to zero, with its collider off until it gets there.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level034
{
    public class Level034Wheel : Game.Behaviours.RotateBehaviour
    {
        public float[] requiredAngles;
        public float[] pointerPositions;
        public Transform pointerTransform;
        
        private int _currentAngleIndex = 0;

        private float _angle;
        private float _previousAngle;
        
        public override void OnPointerDownEvent()
        {
            // The total restarts on each press, so every required angle must be reached in a
            // single drag.
            _angle = 0f;
            _previousAngle = _transform.localRotation.eulerAngles.z;
        }

        public override void OnPointerUpEvent()
        {
            float difference = Mathf.Abs(_angle - requiredAngles[_currentAngleIndex]);

            _collider2D.enabled = false;

            if (difference <= 10f)
            {
                _currentAngleIndex++;
                
                Game.Managers.AudioManager.Instance.PlaySound("Latch");
                
                if (_currentAngleIndex >= requiredAngles.Length)
                {
                    enabled = false;
                    
                    Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                    Game.Managers.GameManager.Instance.CompleteLevel();
                }
                else
                {
                    pointerTransform.DOLocalMoveX(pointerPositions[_currentAngleIndex], 1f);
                }
            }

            // DeltaAngle maps z into -180..180, so the return takes less time the further positive
            // the wheel sits: z of 90 gives 0.75 seconds and z of 270 (that is, -90) gives 1.25.
            float time = 1f - Mathf.DeltaAngle(0f, _transform.localRotation.eulerAngles.z)/ 360f;
            // The collider is set back to the component's enabled state, so after the last angle
            // it stays off.
            _transform.DOLocalRotate(Vector3.zero, time).OnComplete(() => _collider2D.enabled = enabled);
        } 

        public override void OnRotateEvent()
        {
            // DeltaAngle gives the shortest signed step from the new angle back to the previous
            // one, so totals can pass 360 and a turn that raises z counts as negative: going from
            // 10 to 25 degrees adds -15.
            _angle += Mathf.DeltaAngle(_transform.localRotation.eulerAngles.z, _previousAngle);
            _previousAngle = _transform.localRotation.eulerAngles.z;
        }
    }
}
