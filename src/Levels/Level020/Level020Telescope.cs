/*
 * Clicking the telescope shows the outside view and plays a step sound. The close button hides the
 * view again.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level020
{
    public class Level020Telescope : MonoBehaviour, IPointerClickHandler
    {
        public GameObject outsideView;

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
        {
            outsideView.SetActive(true);
            AudioManager.Instance.PlaySound("Step");
        }
    }
}
