/*
 * Using its entity reveals the chain and disables the skull's collider so it takes no more pointer
 * input.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level041
{
    public class Level041Skull : EntityBehaviour
    {
        public GameObject chain;

        public override void OnEntityUsed()
        {
            chain.SetActive(true);
            _collider2D.enabled = false;
        }
    }
}
