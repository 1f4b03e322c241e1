/*
 * Sets a random animator speed between 1.0 and 1.1 on Awake so the lighting animations run out of
 * step.
 */
using UnityEngine;

namespace Game.Levels.Level047
{
    public class Level047Lighting : MonoBehaviour
    {
        public Animator animator;

        private void Awake()
        {
            animator.speed = Random.Range(1.0f, 1.1f);
        }
    }
}
