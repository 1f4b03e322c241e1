/*
 * Enables the bullet colliders when the empty revolver entity is picked up. It listens for pickup
 * events only while enabled and disables itself after the first event, whichever entity that event
 * carries, which also removes its listener.
 */
using UnityEngine;
using Game.Components;
using Game.Managers;


namespace Game.Levels.Level028
{
    public class Level028Revolver : MonoBehaviour
    {
        public Entity emptyRevolverEntity;
        public Collider2D[] bulletsColliders;


        private void OnEnable()
        {
            EventsManager.Instance.AddListener<PickupEntityEvent>(OnRevolverPickup);
        }


        private void OnDisable()
        {
            // Skips removal when the events manager no longer exists.
            if (EventsManager.Instance)
            {
                EventsManager.Instance.RemoveListener<PickupEntityEvent>(OnRevolverPickup);
            }
        }


        private void OnRevolverPickup(PickupEntityEvent eventData)
        {
            if (eventData.entity.Equals(emptyRevolverEntity))
            {
                for (int i = 0; i < bulletsColliders.Length; i++)
                {
                    bulletsColliders[i].enabled = true;
                }
            }

            enabled = false;
        }
    }
}
