/*
 * When any 2D trigger collider touches the rope, the rope hides itself and stops the box
 * animation. The box then drops with an accelerating tween and shows its opened version when it
 * lands.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level011
{
    public class Level011Rope : MonoBehaviour
    {
        public GameObject boxOpened;
        public Transform boxTransform;
        public Animator boxAnimator;

        private void OnTriggerEnter2D(Collider2D collider)
        {
            // Disabling and deactivating the rope first stops later contacts from running this
            // again.
            enabled = false;
            gameObject.SetActive(false);

            AudioManager.Instance.PlaySound("Snap");
            boxAnimator.Stop();

            boxTransform.DOLocalMoveY(-3.38f, 0.3f).SetEase(Ease.InExpo).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("BreakBox");
                boxOpened.SetActive(true);
            });
        }
    }
}
