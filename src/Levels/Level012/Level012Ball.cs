/*
 * Once the linked item has been placed, a click on the ball fades in a shine and starts a
 * four-step lightning sequence. The last step slides and fades the lock away, then completes the
 * level. Clicks made before the item is placed do nothing.
 */
using System.Collections;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level012
{
    public class Level012Ball : CacheBehaviour, IPointerClickHandler
    {
        public Level012Item item;
        public SpriteRenderer shine;
        public GameObject lighting;
        public SpriteRenderer lockRenderer;
        public Vector3[] lightingRotations;
        public Vector3[] lightingPositions;
        /// <summary>
        /// Step counter for the coroutine. The shown code only increments it, so the sequence runs
        /// once for each instance.
        /// </summary>
        private int lightingIndex;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            if (item.Placed())
            {
                shine.gameObject.SetActive(true);
                shine.DOFade(1, 0.5f);

                // The event system skips disabled behaviours, so later clicks no longer reach this
                // handler.
                enabled = false;

                StartCoroutine(LightingCoroutine());
            }
        }

        private IEnumerator LightingCoroutine()
        {
            // Runs steps 0 to 3, so both arrays need at least four entries. Each step flashes for
            // 0.5 s and stays dark for 0.1 s, about 2.4 s in all.
            while (lightingIndex < 4)
            {
                lighting.transform.localPosition = lightingPositions[lightingIndex];
                lighting.transform.localRotation = Quaternion.Euler(lightingRotations[lightingIndex]);

                // The lock tweens start with the final flash. The one-second fade ends about 0.4 s
                // after the loop's last 0.6 s step.
                if (lightingIndex == 3)
                {
                    AudioManager.Instance.PlaySound("Chain");
                    lockRenderer.transform.DOLocalMoveY(lockRenderer.transform.localPosition.y - 2, 1).SetEase(Ease.InExpo);
                    lockRenderer.DOFade(0, 1).OnComplete(() =>
                    {
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel();
                    }).SetEase(Ease.InExpo);
                }

                lighting.SetActive(true);
                AudioManager.Instance.PlaySound("Zap");
                yield return new WaitForSeconds(0.5f);

                lighting.SetActive(false);
                yield return new WaitForSeconds(0.1f);

                lightingIndex++;
            }
        }
    }
}
