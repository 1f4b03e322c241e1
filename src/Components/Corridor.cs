/*
 * A clickable exit: a click switches off this component and its collider so raycasts no longer
 * reach it, then raises CompleteLevelEvent; Enable turns both back on.
 */
namespace Game.Components {
    using Managers;
    using Behaviours;
    using UnityEngine.EventSystems;

    public class Corridor : CacheBehaviour, IPointerClickHandler {
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) {
            Disable();
            EventsManager.Instance.TriggerEvent(new CompleteLevelEvent());
        }
        public void Enable() {
            enabled = true;
            _collider2D.enabled = true;
        }
        public void Disable() {
            enabled = false;
            _collider2D.enabled = false;
        }
    }
}
