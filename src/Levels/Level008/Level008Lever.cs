/*
 * A lever turned through RotateBehaviour that raises a gate. Update watches the lever's z angle;
 * while it sits between 285 and 295 degrees, the gate climbs 0.7 units per second within its
 * limits and the gate sound plays. Within 0.5 of the top, the lever stops and the level completes.
 * Releasing tweens the lever back to zero, and pressing cancels that return.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level008 {
    public class Level008Lever : RotateBehaviour {
        public Transform gate;
        public float minGateY;
        public float maxGateY;
        private Vector3 tmpGatePosition;

        private AudioManager.SoundController _gateSoundController;

        public override void OnPointerDownEvent () {
            // The controller is created on the first press and reused afterwards.
            if (_gateSoundController == null) {
                _gateSoundController = AudioManager.Instance.PerformSoundController ("Gate");
                _gateSoundController.SetPlayOnMove (true);
            }
            // Cancels any running spring-back so the lever can be caught mid-return.
            DOTween.Kill (_transform);
        }

        public override void OnPointerUpEvent () {
            DOTween.Kill (_transform);
            _transform.DOLocalRotate (Vector3.zero, 0.3f, RotateMode.Fast);
        }

        public override void OnRotateEvent () { }

        public override void Update () {
            base.Update ();
            var currentValue = _transform.eulerAngles.z;
            // eulerAngles wraps into 0–360, so 285–295 is -75 to -65 degrees, the lever turned
            // roughly 70 degrees clockwise.
            if (currentValue <= 295f && currentValue >= 285f) {
                _gateSoundController.SetMoveSpeed (1f);
                tmpGatePosition = gate.localPosition;
                // At 60 fps each frame raises the gate by about 0.0117 units, clamped to
                // minGateY–maxGateY.
                tmpGatePosition.y = Mathf.Clamp (tmpGatePosition.y + 0.7f * Time.deltaTime, minGateY, maxGateY);
                gate.localPosition = tmpGatePosition;
                // The level completes once the gate is within 0.5 of maxGateY, without reaching
                // the top.
                if (tmpGatePosition.y >= maxGateY - 0.5f) {
                    enabled = false;
                    _gateSoundController.SetLoop (false);
                    AudioManager.Instance.PlaySound ("OpenDoors");
                    GameManager.Instance.CompleteLevel ();
                }
            }
        }
    }
}
