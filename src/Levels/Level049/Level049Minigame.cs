/*
 * Code-entry minigame in which each Enter compares the arrow's value with the next password digit
 * and lights that ball on a match. After the last digit it disables the arrow, fades the shadow
 * and lifts the panel, then completes the level. A wrong value shakes the panel, resets every
 * ball's color and restarts from the first digit.
 */
using UnityEngine;
using DG.Tweening;
using Game.Managers;
using Game.Levels.Level025;

namespace Game.Levels.Level049
{
    public class Level049Minigame : MonoBehaviour
    {
        public Color colorNormal;
        public Color colorActivated;
        public Level025Zodiac arrow;
        public SpriteRenderer[] ballz;
        public int[] password;
        int _passwordIndex;

        public SpriteRenderer shadowRenderer;

        public void Enter()
        {
            // The value indexes ballz, so it must lie within that array.
            int index = arrow.GetValue();
            if (password[_passwordIndex] == index)
            {
                ballz[index].color = colorActivated;
                _passwordIndex++;
                if (_passwordIndex >= password.Length)
                {
                    arrow.GetComponent<Collider2D>().enabled = false;
                    shadowRenderer.DOFade(0, 1).SetEase(Ease.InBack);
                    AudioManager.Instance.PlaySound("Success");
                    transform.DOLocalMoveY(10, 2).OnComplete(()=> 
                    {
                        AudioManager.Instance.PlaySound("OpenDoors");
                        GameManager.Instance.CompleteLevel();
                    }).SetEase(Ease.InBack);
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");
                transform.DOShakePosition(0.5f, 0.2f, 10, 90, false);
                for (int i = 0; i < ballz.Length; i++)
                {
                    ballz[i].color = colorNormal;
                }
                // Progress restarts, so the whole password must be entered again.
                _passwordIndex = 0;
            }
        }
    }
}
