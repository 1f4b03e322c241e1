/*
 * ShowPuzzle reveals the circle puzzle by sliding it to y 0 and disabling the frame collider. Once
 * every circle is within range, CheckPuzzle locks the circles and gives the frame its completed
 * sprite. It then slides the puzzle up to y 10, completes the level and hides the object.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level021
{
    public class Level021Controller : CacheBehaviour
    {
        public Collider2D frameCollider;
        public Level021Circle[] circles;
        public SpriteRenderer frameSpriteRenderer;
        public Sprite completedSprite;

        public void CheckPuzzle()
        {
            for (int i = 0; i < circles.Length; i++)
            {
                if (!circles[i].PlacedRight())
                {
                    return;
                }
            }
            
            // The circles' colliders are disabled first so no rotation can change the result
            // during the one-second slide.
            for (int i = 0; i < circles.Length; i++)
            {
                circles[i].TurnOff();
            }

            AudioManager.Instance.PlaySound("Zoom");
            frameSpriteRenderer.sprite = completedSprite;
            
            _transform.DOLocalMoveY(10, 1).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
                // Hiding happens after completion so the slide finishes before the object
                // disappears.
                gameObject.SetActive(false);
            });
        }

        public void ShowPuzzle()
        {
            gameObject.SetActive(true);
            AudioManager.Instance.PlaySound("Zoom");
            frameCollider.enabled = false;
            _transform.DOLocalMoveY(0, 1);
        }
    }
}
