/*
 * Completes the level once every letter reports placed. Letters call CheckCombination when their
 * return animation ends, and the first call that finds all of them placed plays a sound, shrinks
 * each letter through Fix, and completes the level one second later.
 */
using Game.Managers;
using System.Collections;
using UnityEngine;


namespace Game.Levels.Level027
{
    public class Level027Controller : MonoBehaviour
    {
        public Level027Letter[] letters;
        private bool _isCompleted;


        public void CheckCombination()
        {
            if (!_isCompleted)
            {
                for (int i = 0; i < letters.Length; i++)
                {
                    if (!letters[i].Placed())
                    {
                        return;
                    }
                }
                
                // Set before the finish so later calls return at once.
                _isCompleted = true;
                AudioManager.Instance.PlaySound("Wind");

                for (int i = 0; i < letters.Length; i++)
                {
                    letters[i].Fix();
                }

                StartCoroutine(CompleteLevel());
            }
        }


        private IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(1);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
