/*
 * A tile that presses down on click and disables its collider so it reacts only once. Half a
 * second later it plays the door sound and completes the level through GameManager.
 */
using Game.Managers;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level038
{
    public class Level038Tile : MonoBehaviour, IPointerClickHandler
    {
        private Collider2D _collider;
        private SpriteRenderer _renderer;
        public Sprite downSprite;

        private void Start()
        {
            _collider = GetComponent<Collider2D>();
            _renderer = GetComponent<SpriteRenderer>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            _collider.enabled = false;
            AudioManager.Instance.PlaySound("Button");
            _renderer.sprite = downSprite;
            StartCoroutine(CompleteLevel());
        }

        /// <summary>
        /// The delay lets the pressed sprite show before the level completes.
        /// </summary>
        IEnumerator CompleteLevel()
        {
            yield return new WaitForSeconds(0.5f);
            AudioManager.Instance.PlaySound("OpenDoors");
            GameManager.Instance.CompleteLevel();
        }
    }
}
