/*
 * Guards a spot with an animated scorpion. Clicking with the matching inventory entity selected
 * uses up that entity. A vase then fades in and slides down 0.7 units, after which this object and
 * its shadow are parented to the vase and the vase collider is enabled. Clicking with any other
 * item, or with none, plays a sound and triggers the scorpion's attack animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level031
{
    public class Level031BlackKey : MonoBehaviour, IPointerClickHandler
    {
        public Animator scorpionAnimator;
        
        public Game.Components.Entity entity;
        
        public SpriteRenderer vaseRenderer;
        public SpriteRenderer shadowRenderer;
        
        public Transform vaseTransform;
        public Transform shadowTransform;

        public Collider2D vaseCollider;

        private Transform _transform;
        private Collider2D _collder;
	
        private void Start()
        {
            _transform = transform;
            _collder = GetComponent<Collider2D>();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            UI.Inventory.UICell cell = Managers.UIManager.Instance.GetInventoryController().SelectedCell();

            // Equals is called on the entity field, so that field must be assigned; a null cell
            // goes straight to the attack branch.
            if (cell != null && entity.Equals(cell.GetEntity()))
            {
                entity.Use(true);
                
                // The collider goes off at once, so no second click can start the placement again
                // while the vase is moving.
                _collder.enabled = false;

                vaseTransform.gameObject.SetActive(true);
                shadowTransform.gameObject.SetActive(true);

                vaseRenderer.DOFade(1.0f, 0.4f);
                vaseTransform
                    .DOLocalMoveY(vaseTransform.localPosition.y - 0.7f, 0.4f)
                    .OnComplete(() =>
                        {
                            // Parenting waits until the slide ends, so this object and the shadow
                            // follow the vase from then on.
                            _transform.SetParent(vaseTransform);
                            shadowTransform.SetParent(vaseTransform);

                            vaseCollider.enabled = true;
                            
                            Managers.AudioManager.Instance.PlaySound("Place");
                        }
                    );

                shadowRenderer.DOFade(1.0f, 1.0f);

                // Disabling the component also stops the event system from sending it further
                // clicks.
                enabled = false;
            }
            else
            {
		        Managers.AudioManager.Instance.PlaySound("Snake");
                scorpionAnimator.SetTrigger("Attack");
            }
        }
    }
}
