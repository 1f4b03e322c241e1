/*
 * A joystick-style knob that drags whichever target is selected. Pressing records the tap point;
 * dragging moves the knob up to 0.5 units toward the pointer and stores a small per-frame velocity
 * in _deltaPosition, which Update applies to the selected target while the pointer is down,
 * clamped to a fixed box. Releasing snaps the knob home and zeroes the velocity. A hum sound's
 * speed follows the knob's distance from home, and the box switches change the target index.
 */
using DG.Tweening;
using String = System.String;
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Behaviours;
using Game.Components;
using Game.Managers;


namespace Game.Levels.Level026
{
    public class Level026RollButton : CacheBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        public Transform[] dragTargets;
        public SpriteRenderer[] targetsRenderers;
        public Color selectedColor;
        public Color deselectedColor;
        private Vector3 _targetInitialPosition;
        /// <summary>
        /// Scratch vector shared by UpdateSelection and Update.
        /// </summary>
        private Vector3 _dragPosition;
        private Vector3 _targetPosition;
        private Vector3 _defaultPosition;
        private Vector2 _tapPosition;
        private Vector2 _deltaPosition;
        private Camera _camera;
        private bool _drag;
        /// <summary>
        /// Furthest the knob may move from where the press started.
        /// </summary>
        private float _radius = 0.5f;
        private int _targetIndex;
        private AudioManager.SoundController _humSoundController;



        void IPointerUpHandler.OnPointerUp(PointerEventData eventData)
        {
            _transform.localPosition = _defaultPosition;
            _drag = false;
            _deltaPosition = Vector2.zero;
            if (_humSoundController != null)
            {
                _humSoundController.SetMoveSpeed(0);
            }
        }


        public override void Start()
        {
            base.Start();
            _camera = Camera.main;
            _targetPosition = new Vector3();
            _defaultPosition = _transform.localPosition;
            UpdateSelection();
            _humSoundController = AudioManager.Instance.PerformSoundController("Hum");
            if (_humSoundController != null)
            {
                _humSoundController.SetPlayOnMove(true);
            }
        }


        public void OnPointerDown(PointerEventData eventData)
        {
            // World point of the press; later drag points are measured from it.
            _tapPosition = _camera.ScreenToWorldPoint(eventData.position);
            _targetInitialPosition = _transform.localPosition;
            _drag = true;
        }


        public void OnDrag(PointerEventData eventData)
        {
            Vector2 localTargetOffset = _camera.ScreenToWorldPoint(eventData.position);
            _deltaPosition = localTargetOffset - _tapPosition;
            // Example: a pointer 1 unit right of the tap gives angle 0 and offset 1, clamped to
            // 0.5, so the knob moves 0.5 to the right.
            float angle = Mathf.Atan2(_deltaPosition.y, _deltaPosition.x);
            float offset = Vector2.Distance(localTargetOffset, _tapPosition);
            float clampedOffset = Mathf.Clamp(offset, 0, _radius);
            _targetPosition.x = _targetInitialPosition.x + clampedOffset * Mathf.Cos(angle);
            _targetPosition.y = _targetInitialPosition.y + clampedOffset * Mathf.Sin(angle);
            _targetPosition.z = _targetInitialPosition.z;
            _transform.localPosition = _targetPosition;
            // The velocity is scaled down to the clamped length and then by 0.05, so in that
            // example it becomes (0.025, 0) per frame.
            if (offset > clampedOffset)
            {
                _deltaPosition *= clampedOffset / offset;
            }
            _deltaPosition *= 0.05f;
            // Doubled so the 0.5 maximum reach maps to about 1 when the press starts at home.
            float humValue = Vector2.Distance(_transform.localPosition, _defaultPosition) * 2;
            if (_humSoundController != null)
            {
                _humSoundController.SetMoveSpeed(humValue);
            }
        }


        public void SwitchTargetLeft()
        {
            // Wraps around, e.g. with three targets index 0 goes to 2.
            _targetIndex--;
            if (_targetIndex < 0)
            {
                _targetIndex = dragTargets.Length - 1;
            }

            UpdateSelection();
        }


        public void SwitchTargetRight()
        {
            _targetIndex++;
            if (_targetIndex >= dragTargets.Length)
            {
                _targetIndex = 0;
            }

            UpdateSelection();
        }


        public int GetTargetIndex()
        {
            return _targetIndex;
        }


        private void UpdateSelection()
        {
            // targetsRenderers must line up with dragTargets. Every target is set to z -0.1 and
            // the selected one to -0.4, layering it apart from the rest.
            for (int i = 0; i < dragTargets.Length; i++)
            {
                targetsRenderers[i].color = deselectedColor;
                _dragPosition = dragTargets[i].localPosition;
                _dragPosition.z = -0.1f;
                dragTargets[i].localPosition = _dragPosition;
            }

            targetsRenderers[_targetIndex].color = selectedColor;
            _dragPosition = dragTargets[_targetIndex].localPosition;
            _dragPosition.z = -0.4f;
            dragTargets[_targetIndex].localPosition = _dragPosition;
        }


        public override void Update()
        {
            if (_drag)
            {
                // Moves the selected target by the stored velocity each frame, then clamps its
                // local position to x -1.5..1.5 and y -1.2..0.6.
                dragTargets[_targetIndex].Translate(_deltaPosition);
                _dragPosition = dragTargets[_targetIndex].transform.localPosition;
                _dragPosition.x = Mathf.Clamp(_dragPosition.x, -1.5f, 1.5f);
                _dragPosition.y = Mathf.Clamp(_dragPosition.y, -1.2f, 0.6f);
                dragTargets[_targetIndex].transform.localPosition = _dragPosition;
            }
        }
    }
}
