/*
 * Makes the vase liftable once it has been dragged to the right. It reads the drag position from a
 * Level017Rock component on the same object. When clicked in the right-hand position, it stops the
 * dragging, detaches the shadow and key, fades the vase and raises it by 0.7, and then enables the
 * key so it can be picked up. Clicks in any other position do nothing.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level031
{
    public class Level031Vase : MonoBehaviour, IPointerClickHandler
    {
        private Levels.Level017.Level017Rock _dragBehaviour;
        private SpriteRenderer _renderer;
        private Transform _transform;

        public Transform shadowTransform;
        public Transform keyTransform;

        public SpriteRenderer shadowRenderer;
        public Collider2D keyCollider;
        public Game.Components.Entity keyEntity;

        void Start()
        {
            _dragBehaviour = GetComponent<Levels.Level017.Level017Rock>();
            _renderer = GetComponent<SpriteRenderer>();
            _transform = transform;
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_dragBehaviour.GetHorizontalPosition().Equals(Game.Behaviours.DragBehaviour.Position.Right))
            {
                _dragBehaviour.enabled = false;
                
                // The shadow and key move to the vase's parent first, so they stay where they are
                // instead of rising with the vase.
                shadowTransform.SetParent(_transform.parent);
                keyTransform.SetParent(_transform.parent);

                _renderer.DOFade(0f, 1.0f);
                shadowRenderer
                    .DOFade(0.0f, 1.0f)
                    .OnComplete(() => shadowRenderer.gameObject.SetActive(false));
                
                _transform
                    .DOLocalMoveY(_transform.localPosition.y + 0.7f, 1.0f)
                    .OnComplete(() =>
                    {
                        // The key's collider and entity are enabled only after the vase has
                        // finished rising, and then the vase object is deactivated.
                        keyCollider.enabled = true;
                        keyEntity.enabled = true;
                        gameObject.SetActive(false);
                    });

                Managers.AudioManager.Instance.PlaySound("Wind");
            }
        }
    }
}
