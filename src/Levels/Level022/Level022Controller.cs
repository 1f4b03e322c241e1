/*
 * Checks button presses against a fixed order. Each correct press lights that button and moves an
 * index forward. A wrong press resets the index and turns every button off. Pressing the last
 * button in the order disables the buttons and completes the level.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level022
{
    public class Level022Controller : MonoBehaviour
    {
        public Level022Button[] sequence;
        private int _currentButtonID;

        public void EnterButton(Level022Button button)
        {
            AudioManager.Instance.PlaySound("Button");

            // The pressed button must be the very object stored at the current index of the order.
            if (sequence[_currentButtonID].Equals(button))
            {
                _currentButtonID++;
                button.TurnOn();

                if (_currentButtonID == sequence.Length)
                {
                    AudioManager.Instance.PlaySound("OpenDoors");
                    
                    for (int i = 0; i < sequence.Length; i++)
                    {
                        sequence[i].enabled = false;
                    }
                    
                    GameManager.Instance.CompleteLevel();
                }
            }
            else
            {
                AudioManager.Instance.PlaySound("Error");
                // A mistake restarts the whole order, not just the last step: with four buttons, a
                // wrong third press means the first button is needed again.
                _currentButtonID = 0;
                
                for (int i = 0; i < sequence.Length; i++)
                {
                    sequence[i].TurnOff();
                }
            }
        }
    }
}
