/*
 * Clicking this object opens the linked note through Show, which ignores clicks while the note is
 * already open.
 */
using Game.Behaviours;
using UnityEngine.EventSystems;

namespace Game.Levels.Level035
{
    public class Level035TipButton : CacheBehaviour, IPointerClickHandler
    {
        public Level035Tip tip;

        public void OnPointerClick(PointerEventData eventData)
        {
            tip.Show();
        }
    }
}
