/*
 * The handle springs back to zero when released. It asks the controller to check all handles once
 * it has been turned 55 degrees or more either way.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level014
{
    public class Level014Handle : RotateBehaviour
    {
        public Level014Controller controller;
        public float finalAngle;

        private Collider2D _collider;
        /// <summary>
        /// Stops repeated controller checks while the handle stays past the threshold. It is
        /// cleared on release.
        /// </summary>
        private bool _controllerNotified;

        public override void Start()
        {
            base.Start();
            _collider = GetComponent<Collider2D>();
        }

        public override void OnPointerDownEvent()
        {
            // Kills the spring-back tween so a new turn starts from the current angle.
            _transform.DOKill();
        }

        public override void OnPointerUpEvent()
        {
            // After a turn that notified the controller, the return is delayed by 0.3 s so the
            // handle briefly stays past the threshold. Otherwise it returns over 0.5 s straight
            // away.
            if (_controllerNotified)
            {
                _transform.DOLocalRotate(Vector3.zero, 0.2f)
                    .SetDelay(0.3f);
                
                _controllerNotified = false;
            }
            else
            {
                _transform.DOLocalRotate(Vector3.zero, 0.5f);
            }
        }

        public override void OnRotateEvent()
        {
            if (Mathf.Abs(GetNormalizedAngle()) >= 55 && !_controllerNotified)
            {
                _controllerNotified = true;
                controller.CheckHandles();
            }
        }

        public bool Activated()
        {
            return Mathf.Abs(GetNormalizedAngle()) >= 55;
        }
        
        public void TurnOff()
        {
            _collider.enabled = false;
            enabled = false;
            // Killing tweens here cancels a pending spring-back, so a completed handle keeps its
            // turned angle.
            _transform.DOKill();
        }
    }
}
