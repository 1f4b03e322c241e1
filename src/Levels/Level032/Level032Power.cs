/*
 * Stores power as a value from 0 to 1, shown by moving this object between minPosition and
 * maxPosition. Refill raises the value and moves the object to match. Activate tweens the object
 * back to minPosition over 8 seconds per unit of power, working out the value again and turning
 * the gear on every update. Stop halts the drain.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level032
{
    public class Level032Power : Game.Behaviours.CacheBehaviour
    {
        public Level032Gear gear;
        public Vector3 minPosition;
        public Vector3 maxPosition;

        private float _currentValue = 0f;

        private bool spendPower = false;
        
        public override void Start()
        {
            base.Start();
            
            // minPosition is taken from the starting position and overrides any inspector value,
            // so zero power matches where the object begins.
            minPosition = _transform.localPosition;
        }

        public void Activate()
        {
            // Duration scales with the stored value: a full value of 1 drains in 8 seconds and 0.5
            // drains in 4.
            _transform
                .DOLocalMove(minPosition, 8 * _currentValue)
                .OnUpdate(() =>
                {
                    // The value is worked out from height alone, so maxPosition.y must differ from
                    // minPosition.y.
                    _currentValue = (_transform.localPosition.y - minPosition.y) / (maxPosition.y - minPosition.y);

                    gear.RotateGear();
                    OnValueChanged();
                })
                .OnComplete(() =>
                {
                    gear.Stop();
                    gear.DropGate();
                });
        }

        public void Stop()
        {
            gear.Stop();
            
            _transform.DOKill();
        }

        void OnValueChanged()
        {
            _transform.localPosition = Vector3.Lerp(minPosition, maxPosition, _currentValue);
        }

        public void Refill(float value)
        {
            // The clamp keeps the value within 0 to 1, so cranking past full has no effect.
            _currentValue = Mathf.Clamp(_currentValue + value, 0f, 1f);
            OnValueChanged();
        }
    }
}
