/*
 * When its entity is used, the brick wall shows the hole object, hides itself and plays a hit
 * sound.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level015
{
    public class Level015Bricks : EntityBehaviour
    {
        public GameObject hole;

        public override void OnEntityUsed()
        {
            hole.SetActive(true);
            gameObject.SetActive(false);
            AudioManager.Instance.PlaySound("Hit");
        }
    }
}
