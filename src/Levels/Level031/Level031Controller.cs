/*
 * Waits until every lock has its key, then plays the opening: three locks slide aside one after
 * another, each with a creak, and the level completes 0.7 seconds after the last slide. The
 * _isCompleted flag lets the sequence run only once, even though each lock calls CheckPuzzle when
 * its key lands.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level031
{
    public class Level031Controller : MonoBehaviour
    {
        public Level031Lock[] locks;

        private bool _isCompleted = false;

        public void CheckPuzzle()
        {
            if (!_isCompleted)
            {
                // Any lock without its key ends the check early, so only a call made once all
                // locks are active gets past this loop.
                for (int i = 0; i < locks.Length; i++)
                {
                    if(!locks[i].Active())
                    {
                        return;
                    }
                }

                _isCompleted = true;

                // Three locks are animated by index, so the array needs at least three entries.
                // Delays of 0, 0.7 and 1.4 seconds start each 0.5-second slide 0.2 seconds after
                // the previous one ends. The first and third locks move left and the second moves
                // right.
                locks[0].GetTransform()
                    .DOLocalMoveX(locks[0].GetTransform().localPosition.x - 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(0.0f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .SetEase(Ease.InExpo);
                
                locks[1].GetTransform()
                    .DOLocalMoveX(locks[1].GetTransform().localPosition.x + 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(0.7f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .SetEase(Ease.InExpo);
                
                locks[2].GetTransform()
                    .DOLocalMoveX(locks[2].GetTransform().localPosition.x - 0.2f, 0.5f)
                    .SetEase(Ease.InExpo)
                    .SetDelay(1.4f)
                    .OnStart(() => { Managers.AudioManager.Instance.PlaySound("Creak"); })
                    .OnComplete(() =>StartCoroutine(CompleteLevel()))
                    .SetEase(Ease.InExpo);
            }
        }

        IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(0.7f);
            
            Managers.AudioManager.Instance.PlaySound("OpenDoors");
            Game.Managers.GameManager.Instance.CompleteLevel();
        }
    }
}
