/*
 * The torch is rotated by the player. If released at -45 degrees or less, it disables itself,
 * flips to 180 degrees and lifts the shield. Any other release rotates it back to zero over one
 * second.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level018
{
    public class Level018Torch : RotateBehaviour
    {
        public Transform shieldTransform;
        
        public override void OnPointerDownEvent()
        {
            _transform.DOKill();
        }

        public override void OnPointerUpEvent()
        {
            // Only a negative normalized angle passes, so turning the torch the other way never
            // triggers it.
            if (GetNormalizedAngle() <= -45)
            {
                AudioManager.Instance.PlaySound("Snap");
                AudioManager.Instance.PlaySound("Creak");
                enabled = false;
                
                shieldTransform.DOLocalMoveY(2, 1).SetEase(Ease.InExpo);
                _transform.DOLocalRotate(new Vector3(0, 0, 180), 0.5f);
            }
            else
            {
                _transform.DOLocalRotate(Vector3.zero, 1);
            }
        }

        public override void OnRotateEvent()
        {
            
        }
    }
}
