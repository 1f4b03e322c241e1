/*
 * Lets a clicked scene object use up the inventory item the player has selected, but only if that
 * item is one of the listed entities, and then calls a hook that subclasses override to react.
 */
namespace Game.Behaviours {
    using System;
    using Components;
    using Managers;
    using UnityEngine.EventSystems;

    public class EntityBehaviour : CacheBehaviour, IPointerClickHandler {

        public Entity[] entities;
        public bool removeOnUse = true;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            var cell = UIManager.Instance.GetInventoryController().SelectedCell();
            // Array.IndexOf returns -1 when the selected entity is not in the list, so a wrong
            // item or an empty selection does nothing.
            if (cell != null && Array.IndexOf(entities, cell.GetEntity()) >= 0) {
                cell.GetEntity().Use(removeOnUse);
                OnEntityUsed();
            }
        }

        public virtual void OnEntityUsed() {}
    }
}
