/*
 * A crank that feeds the power store. Grabbing it stops the power from draining, turning it adds
 * 0.5 units per second of rotation, and releasing it starts the drain again.
 */
using UnityEngine;

namespace Game.Levels.Level032
{
    public class Level032Handle : Game.Behaviours.RotateBehaviour
    {
        public Level032Power powerController;
        
        public override void OnPointerDownEvent()
        {
            powerController.Stop();
        }

        public override void OnPointerUpEvent()
        {
            powerController.Activate();
        }

        public override void OnRotateEvent()
        {
            powerController.Refill(0.5f * Time.deltaTime);
        }
    }
}
