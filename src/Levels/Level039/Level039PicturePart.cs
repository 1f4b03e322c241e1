/*
 * A draggable picture piece that rises to z -1 while held and returns to its saved depth on
 * release. If it is released within one unit of requiredPosition, it snaps there, straightens,
 * stops taking input and asks the controller to check the whole picture.
 */
using Game.Behaviours;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level039
{
    public class Level039PicturePart : DragBehaviour
    {
        public Vector3 requiredPosition;
        public Level039Controller controller;

        private Collider2D _collider;
        private float _defaultZ;
        private bool _placed;
    
        public override void Start()
        {
            base.Start();

            _collider = GetComponent<Collider2D>();
            _defaultZ = _transform.localPosition.z;
        }

        public override void OnPointerDownEvent()
        {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, -1f);
            AudioManager.Instance.PlaySound("Paper");
        }

        public override void OnPointerUpEvent()
        {
            _transform.localPosition = new Vector3(_transform.localPosition.x, _transform.localPosition.y, _defaultZ);
            // Only x and y count, because Vector2 drops z. For example, 0.6 right and 0.6 up is
            // about 0.85 away, so the piece snaps.
            if (Vector2.Distance(_transform.localPosition, requiredPosition) < 1f)
            {
                _transform.DOLocalMove(requiredPosition, 0.5f);
                _transform.DOLocalRotate(Vector3.zero, 0.5f);
                _collider.enabled = false;
                // Set before CheckPicture so this piece already counts as placed in that check.
                _placed = true;
                controller.CheckPicture();
            }
            AudioManager.Instance.PlaySound("PaperPlace");
        }

        public bool Placed()
        {
            return _placed;
        }
    }
}
