/*
 * The chain can be pulled and always springs back elastically to its starting height on release.
 * Releasing at the bottom position also enables the key collider, raises the hover object by three
 * units and disables the chain.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level018
{
    public class Level018Chain : DragBehaviour
    {
        public Transform hoverTransform;
        private float _defaultVerticalPosition;
        public Collider2D keyCollider;

        public override void Start()
        {
            base.Start();
            // Captured in Start so every spring-back returns to the scene height.
            _defaultVerticalPosition = _transform.localPosition.y;
        }

        public override void OnPointerUpEvent()
        {
            if (GetVerticalPosition().Equals(Position.Bottom))
            {
                enabled = false;
                keyCollider.enabled = true;
                hoverTransform.DOLocalMoveY(hoverTransform.localPosition.y + 3, 2);
                
                AudioManager.Instance.PlaySound("Gears");
            }

            _transform.DOLocalMoveY(_defaultVerticalPosition, 1).SetEase(Ease.OutElastic);
        }

        public override void OnPointerDownEvent()
        {
            // Stops the elastic spring-back so a new pull starts from where the chain is.
            _transform.DOKill();
        }

        public override void OnDragEvent()
        {
        }
    }
}
