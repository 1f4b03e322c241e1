/*
 * Clicking hides this letter and shows its linked letter in its place, which zooms to (0, 1, -2)
 * at 2.5 times size, holds, and flies back to where it was.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Managers;


namespace Game.Levels.Level027
{
    public class Level027Letter : CacheBehaviour, IPointerClickHandler
    {
        public Transform linkedLetter;
        public Level027Controller controller;
        private bool _placed;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            Vector3 defaultPosition = linkedLetter.position;
            // Once inactive, this object can no longer receive clicks.
            gameObject.SetActive(false);
            linkedLetter.position = _transform.position;
            linkedLetter.gameObject.SetActive(true);
            linkedLetter.DOMove(new Vector3(0, 1, -2), 0.5f);
            linkedLetter.DOScale(2.5f, 0.5f);
            // Delayed 1.1 s, so it starts 0.6 s after the zoom ends; only when it finishes does
            // the letter count as placed and the controller check.
            linkedLetter.DOMove(defaultPosition, 0.5f).SetDelay(1.1f).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("Tick");
                _placed = true;
                controller.CheckCombination();
            });
            linkedLetter.DOScale(1, 0.5f).SetDelay(1.1f);
            AudioManager.Instance.PlaySound("PickLetter");
        }


        public bool Placed()
        {
            return _placed;
        }


        public void Fix()
        {
            linkedLetter.DOScale(Vector3.one * 0.8f, 0.5f).SetEase(Ease.InExpo);
        }
    }
}
