/*
 * Drives a lights-out puzzle in which each pair's lighting object shows while either of its two
 * buttons is on; the puzzle is solved when every lighting is hidden. A looping electricity sound
 * starts in Start and stops on the win. All buttons are then disabled, the two bases slide apart,
 * and the level completes once the right base arrives.
 */
using UnityEngine;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level047
{
    public class Level047Controller : MonoBehaviour
    {
        [System.Serializable]
        public class Pair
        {
            public Level047Button buttonLeft;
            public Level047Button buttonRight;
            public GameObject lighting;
        }
        public Pair[] pairs;

        public Transform baseLeft;
        public Transform baseRight;

        AudioManager.SoundController _idleSoundController;

        private void Start()
        {
            // The sound controller can be null, so every use of it is guarded.
            _idleSoundController = AudioManager.Instance.PerformSoundController("Electricity");
            if (_idleSoundController != null)
            {
                _idleSoundController.SetLoop(true);
                _idleSoundController.Play();
            }
        }

        public void UpdatePairs()
        {
            for (int i = 0; i < pairs.Length; i++)
            {
                // A light goes dark only when both of its buttons are off.
                if (!pairs[i].buttonLeft.IsOn() && !pairs[i].buttonRight.IsOn())
                {
                    pairs[i].lighting.SetActive(false);
                }
                else
                {
                    pairs[i].lighting.SetActive(true);
                }
            }

            Check();
        }

        private void Check()
        {
            for (int i = 0; i < pairs.Length; i++)
            {
                // Any active light means the puzzle is unsolved.
                if (pairs[i].lighting.activeSelf)
                {
                    return;
                }
            }

            for (int i = 0; i < pairs.Length; i++)
            {
                pairs[i].buttonLeft.TurnOff();
                pairs[i].buttonRight.TurnOff();
            }
            if (_idleSoundController != null)
            {
                _idleSoundController.Stop();
            }
            AudioManager.Instance.PlaySound("Creak");
            // The bases move to x = -3 and x = 3 over one second; completion waits on the right
            // base's tween.
            baseLeft.DOLocalMoveX(-3, 1);
            baseRight.DOLocalMoveX(3, 1).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            });
        }
    }
}
