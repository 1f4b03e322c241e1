/*
 * If the circle is released within 15 degrees of zero, it snaps to zero over 0.5 s and then asks
 * the controller to check the puzzle. Other releases leave it at its current angle.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level021
{
    public class Level021Circle : RotateBehaviour
    {
        public Level021Controller controller;
        private Collider2D _collider;

        public override void Start()
        {
            base.Start();
            _collider = GetComponent<Collider2D>();
        }

        public override void OnPointerDownEvent()
        {
            // Stops a running snap so the circle can be turned again from where it is.
            _transform.DOKill();
        }

        public override void OnPointerUpEvent()
        {
            if (PlacedRight())
            {
                _transform.DOLocalRotate(Vector3.zero, 0.5f).OnComplete(() =>
                {
                    controller.CheckPuzzle();
                });
            }
        }

        public bool PlacedRight()
        {
            // DeltaAngle gives the shortest signed difference, so 350 degrees counts as 10 and
            // passes, while 200 counts as 160 and fails. It reads world rotation, not local
            // rotation.
            var angle = Mathf.Abs(Mathf.DeltaAngle(_transform.rotation.eulerAngles.z, 0));
            return angle <= 15;
        }

        public void TurnOff()
        {
            _collider.enabled = false;
        }
    }
}
