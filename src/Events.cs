/*
 * Event types passed to EventsManager.TriggerEvent. Most carry no data, so the type alone is the
 * signal; the rest carry the entity, level, screen or dialog involved. Of the code shown, Engine
 * raises LoadingCompleteEvent, Corridor raises CompleteLevelEvent, Entity raises
 * PickupEntityEvent, and KeyboardController raises the four keyboard events.
 */
namespace Game {
    using Components;
    using Data;
    using Managers;
    using UI;

     public class LoadingCompleteEvent : IEvent {}

     public class RestartLevelEvent : IEvent {}
     public class SkipLevelEvent : IEvent {}
     public class CompleteLevelEvent : IEvent {}
     public class LeaveLevelEvent : IEvent {}
     public class LoadLevelEvent : IEvent {
         public LevelData level;

         public bool skip;
     }

     public class PickupEntityEvent : IEvent {
        /// <summary>
        /// Defaults to false; Entity.Pickup sets it on each pickup.
        /// </summary>
        public bool silent = false;

        public Entity entity;
     }
     public class EntityPickedEvent : IEvent {
        public Entity entity;
     }

     public class ChangeLanguageEvent : IEvent {}

     public class KeyboardSuccessEvent : IEvent {}
     public class KeyboardErrorEvent : IEvent {}
     public class KeyboardShowEvent : IEvent {}
     public class KeyboardHideEvent : IEvent {}

     public class SelectCellEvent : IEvent {
         public Entity entity;
     }

     public class DeselectCellEvent : IEvent {
         public Entity entity;
     }

     public class RegisterScreenEvent : IEvent {
        public UIScreen screen;
     }
     public class RegisterDialogEvent : IEvent {
        public UIDialog dialog;
     }
}
