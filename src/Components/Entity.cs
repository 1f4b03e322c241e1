/*
 * A scene object the player can take into the inventory. A click picks it up only while the
 * inventory has a free cell. Pickup hides the object, raises PickupEntityEvent with the object and
 * the silent flag, and plays a sound. Combining is described by the combineWith list and
 * combineResult, and Use can clear the inventory cell that holds the object.
 */
namespace Game.Components {
    using Managers;
    using Behaviours;
    using UI.Inventory;
    using UnityEngine;
    using UnityEngine.EventSystems;

    public class Entity : CacheBehaviour, IPointerClickHandler {
        public Sprite inventoryIconDrawable;
        public Entity[] combineWith;
        public Entity combineResult;
        public string silenPickupSound;
        /// <summary>
        /// Created in Start and reused for every pickup, so Pickup needs Start to have run, and
        /// listeners receive the same instance each time.
        /// </summary>
        private PickupEntityEvent _pickupEntityEventData;

        public override void Start() {
            base.Start();
            _pickupEntityEventData = new PickupEntityEvent();
        }

        public Transform GetTransform() {
            return _transform;
        }
        public Sprite GetDrawable() {
            // Falls back to the scene sprite when no separate inventory icon is set.
            if (inventoryIconDrawable != null) {
                return inventoryIconDrawable;
            }
            return _spriteRenderer.sprite;
        }
        public virtual void Use(bool removeOnUse) {
            if (removeOnUse) {
                var cell = UIManager.Instance.GetInventoryController().CellWithEntity(this);
                if (cell != null) {
                    cell.Clean();
                }
            }
        }
        public virtual Entity[] GetCombineWith() {
            return combineWith;
        }
        public virtual bool EqualsCombineWith(Entity entity) {
            // True when entity matches any entry from GetCombineWith, so a subclass that overrides
            // that method changes what matches.
            for (var i = 0; i < GetCombineWith().Length; i++) {
                if (GetCombineWith()[i].Equals(entity)) {
                    return true;
                }
            }
            return false;
        }
        public Entity GetCombineResult() {
            return combineResult;
        }

        public void OnPointerClick(PointerEventData eventData) {
            if (UIManager.Instance.GetInventoryController().GetFreeCell() != null) {
                Pickup(false);
            }
        }

        public void Pickup(bool silentFlag) {
            _pickupEntityEventData.entity = this;
            _pickupEntityEventData.silent = silentFlag;
            gameObject.SetActive(false);
            EventsManager.Instance.TriggerEvent(_pickupEntityEventData);
            if (!silentFlag) {
                AudioManager.Instance.PlaySound("Pickup");
            } else {
                if (silenPickupSound != null && silenPickupSound.Length > 0) {
                    AudioManager.Instance.PlaySound(silenPickupSound);
                }
            }
        }
    }
}
