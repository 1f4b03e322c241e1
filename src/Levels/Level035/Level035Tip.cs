/*
 * A paper note that starts hidden, slides and scales into place with its shadow when Show is
 * called, and rises, enlarges and disappears when clicked. Both transitions last one second and
 * play the same sound. The object's active state decides which one may start.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level035
{
    public class Level035Tip : CacheBehaviour, IPointerClickHandler
    {
        public Transform shadow;

        public override void Start()
        {
            base.Start();

            // Start runs after the first activation, so the note is hidden straight away and only
            // Show brings it back.
            gameObject.SetActive(false);
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            Hide();
        }

        public void Show()
        {
            // While the note is already showing, repeated Show calls do nothing and play no sound.
            if (!gameObject.activeSelf)
            {
                AudioManager.Instance.PlaySound("Paper");

                gameObject.SetActive(true);
                _transform.DOLocalMoveY(0f, 1f).SetEase(Ease.OutQuint);
                _transform.DOScale(Vector3.one, 1f);

                shadow.DOLocalMoveY(-3.3f, 1f).SetEase(Ease.OutQuint);
                shadow.DOScale(Vector3.one, 1f);
            }
        }

        public void Hide()
        {
            if (gameObject.activeSelf)
            {
                AudioManager.Instance.PlaySound("Paper");

                // Deactivation waits until the one-second rise ends. Until then the note stays
                // active, so Show is ignored while it leaves.
                _transform.DOLocalMoveY(10f, 1f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                });
                _transform.DOScale(Vector3.one * 1.5f, 1f);

                shadow.DOLocalMoveY(-6f, 1f).SetEase(Ease.OutQuint);
                shadow.DOScale(new Vector3(1.5f, 1f, 1f), 1f);
            }
        }
    }
}
