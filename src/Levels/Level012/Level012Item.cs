/*
 * A clicked item moves only if it has no requirement or its requirement has been placed. It then
 * tweens to the target position and zero rotation over one second, optionally swapping its sprite.
 * Items can be chained through requirement.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level012
{
    public class Level012Item : CacheBehaviour, IPointerClickHandler
    {
        public Level012Item requirement;
        public Vector3 targetPosition;
        public Sprite targetSprite;
        public string onPickSound;
        public string onPlaceSound;

        /// <summary>
        /// This is set only in the move's completion callback. During the one-second move Placed()
        /// still returns false, so anything that depends on this item stays locked.
        /// </summary>
        private bool _placed;

        public void OnPointerClick(PointerEventData eventData)
        {
            if (requirement == null || requirement.Placed())
            {
                enabled = false;

                AudioManager.Instance.PlaySound(onPickSound, 1f, Random.RandomRange(0.8f, 1f));
                
                _transform.DOLocalMove(targetPosition, 1).OnComplete(() =>
                {
                    _placed = true;
                    AudioManager.Instance.PlaySound(onPlaceSound);
                });

                _transform.DOLocalRotate(Vector3.zero, 1);

                if (targetSprite != null)
                {
                    _spriteRenderer.sprite = targetSprite;
                }
            }
        }

        public bool Placed()
        {
            return _placed;
        }
    }
}
