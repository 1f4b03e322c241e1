/*
 * Fills the cups in a fixed colour order: a bottle whose colour matches the next entry plays that
 * step's particles, advances the step and is emptied, while other colours are ignored. Finishing
 * the last step disables the component and completes the level.
 */
using Game.Managers;
using UnityEngine;


namespace Game.Levels.Level029
{
    public class Level029Cups : MonoBehaviour
    {
        public Level029Water.WaterColor[] sequence;
        public ParticleSystem[] particles;
        private int _currentColorID;


        public void UseBottle(Level029Bottle bottle)
        {
            if (enabled && bottle.waterColor == sequence[_currentColorID])
            {
                AudioManager.Instance.PlaySound("Wind");
                particles[_currentColorID].Play();
                _currentColorID++;

                if (_currentColorID >= sequence.Length)
                {
                    enabled = false;
                    AudioManager.Instance.PlaySound("OpenDoors");
                    GameManager.Instance.CompleteLevel();
                }

                bottle.Empty();
            }
        }
    }
}
