/*
 * Clears this lock in OnEntityUsed: calls Pickup on the empty revolver entity, shows the revolver
 * 1.5 units to the right and triggers its Fire animation, plays a shot sound 0.7 s later, and
 * after one second fades out the plank and the lock, which deactivates before it asks the
 * controller to check the door.
 */
using UnityEngine;
using System.Collections;
using Game.Behaviours;
using Game.Components;
using Game.Managers;
using DG.Tweening;


namespace Game.Levels.Level028
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class Level028Lock : EntityBehaviour
    {
        public Entity emptyRevolverEntity;
        public Animator revolverAnimator;
        public Transform revolverContainer;
        public SpriteRenderer plankRenderer;
        public Level028Controller controller;


        public override void OnEntityUsed()
        {
            emptyRevolverEntity.Pickup(true);
            revolverContainer.position = _transform.position + Vector3.right * 1.5f;
            revolverContainer.gameObject.SetActive(true);
            revolverAnimator.SetTrigger("Fire");
            StartCoroutine(ShotSound());
            if (plankRenderer)
            {
                plankRenderer.DOFade(0, 0.8f).SetDelay(1).OnComplete(()=> 
                {
                    plankRenderer.gameObject.SetActive(false);
                });
            }
            _spriteRenderer.DOFade(0, 1).SetDelay(1).OnComplete(()=> 
            {
                // Removed reads activeSelf, so deactivation must come before CheckDoor; it also
                // comes after the 0.7 s sound coroutine, which would stop on an inactive object.
                gameObject.SetActive(false);
                controller.CheckDoor();
            });
        }


        public bool Removed()
        {
            return !gameObject.activeSelf;
        }


        private IEnumerator ShotSound()
        {
            yield return new WaitForSeconds(0.7f);
            AudioManager.Instance.PlaySound("Shot");
        }
    }
}
