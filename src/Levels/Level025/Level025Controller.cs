/*
 * Zooms into a dial panel when its collider is clicked and back out on close or solve. Show slides
 * the field to y 0, fades a shadow in and turns the collider off; Hide slides the field to y 10,
 * fades the shadow out, and then either completes the level or turns the collider back on. The
 * dials call CheckPuzzle after each snap.
 */
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;
using Game.Managers;


namespace Game.Levels.Level025
{
    public class Level025Controller : MonoBehaviour, IPointerClickHandler
    {
        public Level025Zodiac[] elements;
        public SpriteRenderer shadowRenderer;
        public Transform field;
        private Collider2D _collider;



        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Show();
        }


        private void Start()
        {
            _collider = GetComponent<Collider2D>();
        }


        public void CheckPuzzle()
        {
            // The first dial must match its own requiredValue; the other two are checked only
            // against the values 7 and 10, in either order.
            if (!elements[0].Valid())
            {
                return;
            }

            if (elements[1].GetValue() == 7 && elements[2].GetValue() == 10)
            {

            }
            else if (elements[2].GetValue() == 7 && elements[1].GetValue() == 10)
            {

            }
            else
            {
                return;
            }

            Hide(true);
        }


        public void Hide(bool complete)
        {
            AudioManager.Instance.PlaySound("Zoom");
            // The branch is chosen only after the 1 s slide, once the field has been deactivated.
            field.DOLocalMoveY(10, 1).OnComplete(() =>
            {
                field.gameObject.SetActive(false);
                if (complete)
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }
                else
                {
                    _collider.enabled = true;
                }
            });
            shadowRenderer.DOFade(0, 1).OnComplete(() =>
            {
                shadowRenderer.gameObject.SetActive(false);
            });
        }


        public void Show()
        {
            AudioManager.Instance.PlaySound("Zoom");
            _collider.enabled = false;
            field.gameObject.SetActive(true);
            field.DOLocalMoveY(0, 1).SetEase(Ease.OutCubic);
            shadowRenderer.gameObject.SetActive(true);
            shadowRenderer.DOFade(1, 1);
        }
    }
}
