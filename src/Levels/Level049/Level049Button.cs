/*
 * Click button that submits the arrow's current position to the minigame, then restarts a scale
 * punch from 0.5 so repeated clicks don't stack.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Game.Managers;
using DG.Tweening;

namespace Game.Levels.Level049
{
    public class Level049Button : MonoBehaviour, IPointerClickHandler
    {
        public Level049Minigame minigame;
        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            minigame.Enter();

            transform.DOKill();
            transform.localScale = Vector3.one * 0.5f;
            transform.DOPunchScale(Vector3.one * 0.1f, 0.3f, 1);

            AudioManager.Instance.PlaySound("Button", 0.4f, 1.0f);
        }
    }
}
