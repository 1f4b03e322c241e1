/*
 * Completes the level once every lock has deactivated; each lock calls CheckDoor after its fade,
 * so the last one removed triggers the finish.
 */
using UnityEngine;
using Game.Managers;


namespace Game.Levels.Level028
{
    public class Level028Controller : MonoBehaviour
    {
        public Level028Lock[] locks;


        public void CheckDoor()
        {
            for (int i = 0; i < locks.Length; i++)
            {
                if (!locks[i].Removed())
                {
                    return;
                }
            }
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
