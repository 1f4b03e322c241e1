/*
 * Completes the level once every ball passes Valid: one failing ball makes CheckCombination return
 * with no effect; otherwise all balls are turned off, the OpenDoors sound is requested and
 * GameManager completes the level.
 */
using UnityEngine;

namespace Game.Levels.Level035
{
    public class Level035Controller : MonoBehaviour
    {
        public Level035Ball[] balls;
        
        public void CheckCombination()
        {
            for (int i = 0; i < balls.Length; i++)
            {
                if (!balls[i].Valid())
                {
                    return;
                }
            }
            
            for (int i = 0; i < balls.Length; i++)
            {
                balls[i].TurnOff();
            }
            
            Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
            Game.Managers.GameManager.Instance.CompleteLevel();
        }
    }
}
