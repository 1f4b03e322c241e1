/*
 * Completes the level once every signal is within its tolerance. It then disables the buttons and
 * plays a sound. Over one second it shrinks this object to 0.9 and moves it down to y -5, and it
 * completes the level when that move ends.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level033
{
    public class Level033Controller : Game.Behaviours.CacheBehaviour
    {
        public Level033Signal[] signals;
        public Level033Button[] buttons;
        
        /// <summary>
        /// Called by a signal after each tuning step; any signal still out of range ends the check.
        /// </summary>
        public void Check()
        {
            for (int i = 0; i < signals.Length; i++)
            {
                if (!signals[i].Valid())
                {
                    return;
                }
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].enabled = false;
            }
            
            Game.Managers.AudioManager.Instance.PlaySound("Complete");
            
            _transform.DOScale(Vector3.one * 0.9f, 1f).SetEase(DG.Tweening.Ease.OutExpo);
            _transform.DOLocalMoveY(-5f, 1f).OnComplete(() =>
            {
                Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                Game.Managers.GameManager.Instance.CompleteLevel();
            });
        }
    }
}
