/*
 * Clicking the closed cap plays an unlock sound and a short sideways shake, then swaps this object
 * for the opened cap.
 */
using Game.Behaviours;
using DG.Tweening;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level041
{
    public class Level041Cap : CacheBehaviour, IPointerClickHandler
    {
        public GameObject openedCap;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            AudioManager.Instance.PlaySound("Unlock");
            // Each click before the shake ends starts another sound and punch.
            _transform.DOPunchPosition(Vector3.right * 0.1f, 0.3f, 0, 0.1f).OnComplete(() =>
            {
                gameObject.SetActive(false);
                openedCap.SetActive(true);
            });
        }
    }
}
