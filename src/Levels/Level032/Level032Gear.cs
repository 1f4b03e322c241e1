/*
 * Drives a gate from stored power. While power drains, Level032Power calls RotateGear on each
 * tween update. That turns the gear and, if this drag handle is at its top position, also turns
 * the gate gear and raises the gate. When the gate reaches a height of 4.8 the level completes and
 * later calls do nothing. When power runs out, the gate drops back to zero unless the level is
 * complete. Releasing the handle slides it back to verticalLimits.x.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level032
{
    public class Level032Gear : Game.Behaviours.DragBehaviour
    {
        public Transform gear;
        public Transform gearShadow;
        public Transform gateGear;
        public Transform gate;
        
        private bool _levelComplete = false;
        
        private Game.Managers.AudioManager.SoundController _rotateSoundController;
        private Game.Managers.AudioManager.SoundController _gateSoundController;

        public override void Start()
        {
            base.Start();
            
            // RotateGear and Stop use both sound controllers without checking for null, so the
            // Gate and Rotate sounds must be found here.
            _gateSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Gate");
            if (_gateSoundController != null)
            {
                _gateSoundController.SetPlayOnMove(true);
            }
            
            _rotateSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Rotate");
            if (_rotateSoundController != null)
            {
                _rotateSoundController.SetPlayOnMove(true);
            }
        }

        public void RotateGear()
        {
            if (!_levelComplete)
            {
                // Rotation is scaled by frame time, so the gear turns 30 degrees per second while
                // power drains.
                gear.Rotate(Vector3.forward, 30f * Time.deltaTime);
                gearShadow.Rotate(Vector3.forward, 30f * Time.deltaTime);

                // The gate engages only with the handle at the top: the gate gear then turns the
                // opposite way and the gate rises one unit per second.
                if (GetVerticalPosition().Equals(Position.Top))
                {
                    gateGear.Rotate(Vector3.forward, -30f * Time.deltaTime);

                    gate.Translate(Vector3.up * Time.deltaTime);
                    
                    _gateSoundController.SetMoveSpeed(1f);
                    
                    // From 0, where DropGate leaves it, the gate needs about 4.8 seconds of
                    // engaged rotation to reach this height.
                    if (gate.localPosition.y >= 4.8f)
                    {
                        _levelComplete = true;
                        
                        _gateSoundController.SetMoveSpeed(-10f);
                        
                        Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                        Game.Managers.GameManager.Instance.CompleteLevel();
                    }
                }
                
                _rotateSoundController.SetMoveSpeed(1f);
            }
        }

        public void Stop()
        {
            Game.Managers.AudioManager.Instance.PlaySound("StopRotation");
            
            _rotateSoundController.SetMoveSpeed(-10f);
            _gateSoundController.SetMoveSpeed(-10f);
        }

        public void DropGate()
        {
            // Once the level is complete the gate is not dropped, so it stays open.
            if (!_levelComplete)
            {
                gate.DOLocalMoveY(0, 0.3f).SetEase(DG.Tweening.Ease.InExpo);
            }
        }

        public override void OnPointerUpEvent()
        {
            // The component stays disabled during the 0.3-second slide back and is enabled again
            // when the slide ends.
            enabled = false;
            _transform.DOLocalMoveY(verticalLimits.x, 0.3f).OnComplete(() => { enabled = true; });
        }

        public override void OnPointerDownEvent()
        {
            
        }

        public override void OnDragEvent()
        {
            
        }
    }
}
