/*
 * The level completes only when every button shows its required value, and the first mismatch ends
 * the check. On success each button is turned off before the door sound.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level016
{
    public class Level016Controller : MonoBehaviour
    {
        public Level016Button[] buttons;

        public void Check()
        {
            for (int i = 0; i < buttons.Length; i++)
            {
                if (!buttons[i].Valid())
                {
                    return;
                }
            }
            
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].TurnOff();
            }
            
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
