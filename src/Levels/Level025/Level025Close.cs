/*
 * Clicking this object closes the controller's zoomed field without completing the level, so it
 * can be reopened.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level025
{
    public class Level025Close : MonoBehaviour, IPointerClickHandler
    {
        public Level025Controller controller;


        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            controller.Hide(false);
        }
    }
}
