/*
 * A picture that falls when swiped downward. Pointer down stores the screen position. A drag
 * ending more than 100 pixels away at an angle between -150 and -30 degrees starts the fall: it
 * plays a creak, stops the component and tweens the picture down. Partway through the fall the
 * scratches object is revealed once, with a hit sound.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level005 {
    public class Level005Picture : CacheBehaviour, IDragHandler, IPointerDownHandler {
        public GameObject scratches;
        private Vector2 _tapPosition;
        private Tweener _moveDownTweener;

        void IDragHandler.OnDrag (PointerEventData eventData) {
            var dif = eventData.position - _tapPosition;
            var angle = Mathf.Atan2 (dif.y, dif.x) * Mathf.Rad2Deg;
            // Distance is in screen pixels. The atan2 angle is in screen space, where -90 is
            // straight down, so the window allows 60 degrees either side of vertical.
            if (Vector2.Distance (eventData.position, _tapPosition) > 100f && angle > -150 && angle < -30) {
                AudioManager.Instance.PlaySound ("Creak");
                // The event system skips disabled behaviours, so later drags can't start the fall
                // again.
                enabled = false;
                _moveDownTweener = _transform.DOLocalMoveY (-0.5f, 0.3f)
                    .SetEase (Ease.InExpo)
                    .OnUpdate (() => {
                        // Fires once 0.2 s of the 0.3 s fall has passed; the activeSelf check
                        // keeps the reveal and sound to a single time.
                        if (_moveDownTweener.Elapsed (true) > 0.2f && !scratches.activeSelf) {
                            scratches.SetActive (true);
                            AudioManager.Instance.PlaySound ("HitWood");
                        }
                    });
            }
        }
        void IPointerDownHandler.OnPointerDown (PointerEventData eventData) {
            _tapPosition = eventData.position;
        }
    }
}
