/*
 * Clicking slides the drawer to local x -2.6 over 0.35 s and activates the revolver once the slide
 * is 0.05 s in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;


namespace Game.Levels.Level028
{
    public class Level028Box : CacheBehaviour, IPointerClickHandler
    {
        public GameObject revolver;
        private Tweener _moveBoxTweener;
        private bool _activated;


        public void OnPointerClick(PointerEventData eventData)
        {
            // With the collider off, only the first click opens the drawer.
            _collider2D.enabled = false;
            AudioManager.Instance.PlaySound("OpenDrawer");
            _moveBoxTweener = _transform.DOLocalMoveX(-2.6f, 0.35f).OnUpdate(() =>
            {
                if (_moveBoxTweener.Elapsed(true) > 0.05f && !_activated)
                {
                    revolver.SetActive(true);
                    // Stops the per-frame callback from activating it again.
                    _activated = true;
                }
            });
        }
    }
}
