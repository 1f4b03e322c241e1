/*
 * A hold-to-tune button. While the pointer is held down, Update calls the signal's Tune every
 * frame in this button's direction. The tune sound controller gets speed 1 on press and 0 on
 * release.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level033
{
    public class Level033Button : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public Level033Signal signal;
        public Level033Signal.Direction direction;

        private bool _hold;

        private Game.Managers.AudioManager.SoundController _tuneSoundController;

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData)
        {
            _hold = true;
            
            // The sound controller is used without a null check, so the Tune sound must be found
            // in Start.
            _tuneSoundController.SetMoveSpeed(1f);
        }

        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            _hold = false;
            
            _tuneSoundController.SetMoveSpeed(0f);
        }

        void Start()
        {
            _tuneSoundController = Game.Managers.AudioManager.Instance.PerformSoundController("Tune");
            if (_tuneSoundController != null)
            {
                _tuneSoundController.SetPlayOnMove(true);
            }
        }

        /// <summary>
        /// Update stops when the controller disables this component, which ends tuning even if the
        /// pointer is still held.
        /// </summary>
        private void Update()
        {
            if (_hold)
            {
                signal.Tune(direction);
            }
        }
    }
}
