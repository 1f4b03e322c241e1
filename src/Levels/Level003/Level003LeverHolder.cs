/*
 * Using an entity on this holder shows the placed-lever object and plays a sound.
 */
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level003 {
    public class Level003LeverHolder : EntityBehaviour {
        public GameObject leverPlaced;

        public override void OnEntityUsed () {
            leverPlaced.SetActive (true);
            AudioManager.Instance.PlaySound ("test");
        }
    }
}
