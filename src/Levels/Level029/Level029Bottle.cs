/*
 * A draggable bottle that is dropped on the water or the cups. On release it hands itself to the
 * water controller when within 2 units of the water, and also to the cups controller when its
 * empty flag is set and it is within 2 units of the cups, then flies back home. Its colour field
 * and sprite change together through SetWaterColor.
 */
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;


namespace Game.Levels.Level029
{
    public class Level029Bottle : DragBehaviour
    {
        public Transform water;
        public Transform cups;
        public Level029Water.WaterColor waterColor;
        public Level029Water waterController;
        public Level029Cups cupsController;
        public bool empty;

        public Sprite bottleEmpty;
        public Sprite bottleBlue;
        public Sprite bottleYellow;
        public Sprite bottleRed;
        public Sprite bottlePurple;
        public Sprite bottleOrange;
        public Sprite bottleGreen;
        private Vector3 _defaultPosition;



        public override void Start()
        {
            base.Start();
            // Home position for every return; pressing also resets the bottle to its x and y.
            _defaultPosition = transform.position;
        }


        public void SetWaterColor(Level029Water.WaterColor targetWaterColor)
        {
            waterColor = targetWaterColor;
            switch (waterColor)
            {
                case Level029Water.WaterColor.Blue: _spriteRenderer.sprite = bottleBlue; break;
                case Level029Water.WaterColor.Yellow: _spriteRenderer.sprite = bottleYellow; break;
                case Level029Water.WaterColor.Red: _spriteRenderer.sprite = bottleRed; break;
                case Level029Water.WaterColor.Purple: _spriteRenderer.sprite = bottlePurple; break;
                case Level029Water.WaterColor.Orange: _spriteRenderer.sprite = bottleOrange; break;
                case Level029Water.WaterColor.Green: _spriteRenderer.sprite = bottleGreen; break;
                // Empty, and any colour not listed above, gets the empty bottle sprite.
                default: _spriteRenderer.sprite = bottleEmpty; break;
            }
        }


        public override void OnPointerUpEvent()
        {
            // Vector2.Distance ignores z, so only the x,y gap counts.
            if (Vector2.Distance(_transform.position, water.position) <= 2)
            {
                waterController.UseBottle(this);
            }

            if (empty && Vector2.Distance(_transform.position, cups.position) <= 2)
            {
                cupsController.UseBottle(this);
            }

            // The bottle travels back at z -1 and lands at z -0.2 when the move completes.
            _defaultPosition.z = -1;
            _transform.DOMove(_defaultPosition, 0.4f).OnComplete(() =>
            {
                _defaultPosition.z = -0.2f;
                _transform.position = _defaultPosition;
            });
            _transform.DOScale(Vector3.one, 0.2f);
        }


        public void Empty()
        {
            SetWaterColor(Level029Water.WaterColor.Empty);
        }


        public override void OnPointerDownEvent()
        {
            AudioManager.Instance.PlaySound("Bottle");
            // Stops any return still in flight before moving the bottle to its home x,y at z -1
            // and enlarging it.
            _transform.DOKill();
            _transform.position = new Vector3(_defaultPosition.x, _defaultPosition.y, -1);
            _transform.DOScale(Vector3.one * 1.5f, 0.2f);
        }
    }
}
