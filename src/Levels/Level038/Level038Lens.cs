/*
 * A lens puzzle that works only while the selected inventory item matches entity. Pressing and
 * dragging places a lens offset from the pointer. The closer the lens is to this object, the more
 * opaque the ray and the louder a looping sound. When the ray reaches 0.9 opacity, the fire
 * lights, the darkness fades, the tile collider turns on and the item leaves the inventory. From
 * then on the active fire object blocks further input.
 */
using DG.Tweening;
using Game.Components;
using Game.Managers;
using Game.UI.Inventory;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level038
{
    public class Level038Lens : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
    {
        /// <summary>
        /// Added to the pointer's world point so the lens sits one unit left and two units up from
        /// the finger.
        /// </summary>
        private Vector3 _deltaPosition = new Vector3(-1, 2, 0);
        private Vector3 _tapPosition;
        private Vector3 _initialPosition;
        private Camera _camera;

        public Transform lensTransform;
        public SpriteRenderer rayRenderer;
        public SpriteRenderer blackness;
        private Transform _transform;
        private Color _rayColor;

        private Collider2D _collider2d;

        public GameObject fire;
        public GameObject fireEffect;

        public Collider2D tileCollider;

        private UICell selectedCell;
        public Entity entity;
        private AudioManager.SoundController _dragSoundController;

        private void Start()
        {
            _camera = Camera.main;
            _rayColor = Color.white;

            _transform = transform;
            _collider2d = GetComponent<Collider2D>();
            // The loop starts at once but silent. Dragging sets its volume and releasing mutes it
            // again.
            _dragSoundController = AudioManager.Instance.PerformSoundController("Light");

            if (_dragSoundController != null)
            {
                _dragSoundController.SetLoop(true);
                _dragSoundController.Play();
                _dragSoundController.SetVolume(0f);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if (!fire.activeSelf)
            {
                // selectedCell was captured on press, so dragging counts only if that press found
                // the matching item.
                if (selectedCell != null)
                {
                    if (selectedCell.GetEntity().Equals(entity))
                    {
                        UpdateLens(eventData.position);
                        _dragSoundController.SetMoveSpeed(1f);
                    }
                }
            }
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (!fire.activeSelf)
            {
                // The selection is read only on press, so changing it during a drag does not
                // affect this gesture.
                selectedCell = UIManager.Instance.GetInventoryController().SelectedCell();

                if (selectedCell != null)
                {
                    if (selectedCell.GetEntity().Equals(entity))
                    {
                        UpdateLens(eventData.position);

                        lensTransform.gameObject.SetActive(true);
                    }
                }
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            // Runs even when the press was ignored, hiding the lens and muting the loop.
            lensTransform.gameObject.SetActive(false);
            _dragSoundController.SetVolume(0f);
        }

        private void UpdateLens(Vector2 position)
        {
            // Z is forced to -0.1 so the lens draws in front of the scene.
            Vector3 newLensPosition = _camera.ScreenToWorldPoint(position) + _deltaPosition;
            newLensPosition.z = -0.1f;
            lensTransform.position = newLensPosition;

            // Opacity is one minus the 2D distance from the lens to this object, clamped to the
            // 0..1 range. At 0.25 units alpha is 0.75, and at 1 unit or more it is 0.
            _rayColor.a = 1f - Mathf.Clamp(Vector2.Distance(lensTransform.position, _transform.position), 0f, 1f);
            rayRenderer.color = _rayColor;
            
            _dragSoundController.SetVolume(_rayColor.a);

            // At a distance of 0.1 or less, the loop stops and this collider is disabled. The
            // effect is swapped for the fire, and the tile is enabled only after the two-second
            // fade. Finally the selected inventory cell is cleaned.
            if (_rayColor.a >= 0.9f)
            {
                _dragSoundController.SetVolume(0f);
                _dragSoundController.Stop();
                _collider2d.enabled = false;
                fireEffect.SetActive(false);
                fire.SetActive(true);
                AudioManager.Instance.PlaySound("Fireup");
                blackness.DOFade(0f, 2f).OnComplete(() =>
                {
                    blackness.gameObject.SetActive(false);
                    tileCollider.enabled = true;
                });
                selectedCell.Clean();
            }
        }
    }
}
