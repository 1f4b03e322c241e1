/*
 * Using an entity on the handle turns off its collider so it can't be used again, and activates
 * the ring object.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level010 {
    public class Level010Handle : EntityBehaviour {
        private Collider2D _collider;
        public GameObject ring;

        private void Start () {
            _collider = GetComponent<Collider2D> ();
        }
        public override void OnEntityUsed () {
            _collider.enabled = false;
            ring.SetActive (true);
        }
    }
}
