/*
 * When its entity is used, the chest shows the opened sprite and reveals the ring. It then stops
 * taking clicks and drags and slides to a fixed local x.
 */
using Game.Behaviours;
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level041
{
    public class Level041ChestEntity : EntityBehaviour
    {
        public Sprite openedSprite;
        public GameObject ring;

        public override void OnEntityUsed()
        {
            _spriteRenderer.sprite = openedSprite;
            ring.SetActive(true);
            _collider2D.enabled = false;
            gameObject.GetComponent<Level041Chest>().enabled = false;
            _transform.DOLocalMoveX(2.663033f, 1f);
        }
    }
}
