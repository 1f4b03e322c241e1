/*
 * Checks shield presses against a fixed combination, with _shieldIndex counting how many correct
 * shields have been entered in a row. A correct shield advances it, and the last one disables all
 * shields and completes the level. A wrong one resets progress, disables all shields, shakes the
 * level and re-enables them when the shake ends.
 */
using UnityEngine;
using DG.Tweening;
using Game.Managers;

namespace Game.Levels.Level046
{
    public class Level046Controller : MonoBehaviour
    {
        public Level046Shield[] shieldsCombination;
        public Level046Shield[] shields;
        public Transform levelTransform;

        int _shieldIndex;

        public void EnterShield(Level046Shield shield)
        {
            // After completion, further entries are ignored.
            if (_shieldIndex == shieldsCombination.Length)
            {
                return;
            }
            if (shieldsCombination[_shieldIndex].Equals(shield))
            {
                _shieldIndex++;
                if (_shieldIndex == shieldsCombination.Length)
                {
                    for (int i = 0; i < shields.Length; i++)
                    {
                        shields[i].TurnOff();
                    }
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Wind");
                _shieldIndex = 0;
                // Overrides the TurnOn each shield performs before reporting, so nothing is
                // clickable during the shake.
                for (int i = 0; i < shields.Length; i++)
                {
                    shields[i].TurnOff();
                }
                // One second shake of strength 0.1; the shields come back on only when it
                // finishes.
                levelTransform.DOShakePosition(1, 0.1f, 10, 90, false).OnComplete(()=> 
                {
                    for (int i = 0; i < shields.Length; i++)
                    {
                        shields[i].TurnOn();
                    }
                });
            }
        }
    }
}
