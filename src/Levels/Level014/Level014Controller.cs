/*
 * The level completes only when every handle reports itself activated, and the first inactive
 * handle ends the check.
 */
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level014
{
    public class Level014Controller : MonoBehaviour
    {
        public Level014Handle[] handles;

        public void CheckHandles()
        {
            for (int i = 0; i < handles.Length; i++)
            {
                if (!handles[i].Activated())
                {
                    return;
                }
            }
            
            // On success, all handles are turned off first so none of them springs back before the
            // door opens.
            for (int i = 0; i < handles.Length; i++)
            {
                handles[i].TurnOff();
            }

            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
