/*
 * The level completes only when every cell's on state matches its required state. On success each
 * cell's collider is disabled so no further toggles happen, then the door sound plays.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level017
{
    public class Level017Controller : MonoBehaviour
    {
        public Level017Cell[] cells;

        public void CheckPuzzle()
        {
            for (int i = 0; i < cells.Length; i++)
            {
                if (!cells[i].Valid())
                {
                    return;
                }
            }
            
            for (int i = 0; i < cells.Length; i++)
            {
                cells[i].Disable();
            }

            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
