/*
 * A lock that accepts a listed inventory entity through EntityBehaviour. Once used, it marks
 * itself active, fades and scales its key into view, and asks the controller whether all locks are
 * done only after that animation ends.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level031
{
    public class Level031Lock : Game.Behaviours.EntityBehaviour
    {
        public SpriteRenderer keyRenderer;
        public Transform keyTransform;
        public Level031Controller controller;

        private bool _activated = false;

        /// <summary>
        /// Exposes the inherited cached transform so the controller can slide this lock.
        /// </summary>
        public Transform GetTransform()
        {
            return _transform;
        }

        public override void OnEntityUsed()
        {
            // The flag is set before the animation, so a lock that finishes its animation sooner
            // already counts this one as active.
            _activated = true;
            
            keyRenderer.DOFade(1, 0.5f);
            keyTransform
                .DOScale(Vector3.one, 1.0f)
                .SetEase(Ease.OutBack)
                .OnComplete(() =>
                {
                    Managers.AudioManager.Instance.PlaySound("PlaceKey");
                    // CheckPuzzle runs only after the 1-second scale, when the key is fully in
                    // place.
                    controller.CheckPuzzle();
                });
        }

        public bool Active()
        {
            return _activated;
        }
    }
}
