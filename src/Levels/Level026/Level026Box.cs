/*
 * Shows which roll-button target is selected: the left and right switches move the roll button's
 * target index with wraparound, and this then recolours every indicator and enlarges the selected
 * one 1.5 times.
 */
using UnityEngine;
using Game.Managers;
using Game.Behaviours;

namespace Game.Levels.Level026
{
    public class Level026Box : MonoBehaviour
    {
        public SpriteRenderer[] indicators;
        public Level026RollButton rollButtonController;
        public Color selectedColor;
        public Color deselectedColor;

        void Start()
        {
            UpdateSelection();
        }


        public void SwitchLeft()
        {
            AudioManager.Instance.PlaySound("Switch");
            rollButtonController.SwitchTargetLeft();
            UpdateSelection();
        }


        public void SwitchRight()
        {
            AudioManager.Instance.PlaySound("Switch");
            rollButtonController.SwitchTargetRight();
            UpdateSelection();
        }


        private void UpdateSelection()
        {
            for (int i = 0; i < indicators.Length; i++)
            {
                indicators[i].color = deselectedColor;
                indicators[i].transform.localScale = Vector3.one;
            }

            // indicators is indexed by the roll button's target index, so it needs an entry for
            // every drag target; the selection itself lives only in the roll button.
            indicators[rollButtonController.GetTargetIndex()].color = selectedColor;
            indicators[rollButtonController.GetTargetIndex()].transform.localScale = Vector3.one * 1.5f;
        }
    }
}
