/*
 * The controller checks whether the buttons' shown sprites together cover every requirement, each
 * requirement counted at most once. A duplicated state therefore needs that many matching buttons.
 * On success it locks the buttons, waits one second, then raises the tip with a back ease. Gears
 * play when the move starts, and the level completes when it ends.
 */
using System;
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level019
{
    public class Level019Controller : MonoBehaviour
    {
        [Serializable]
        public class Requirement
        {
            public Sprite state;
            public bool considered;
        }

        public Requirement[] requirements;
        public Level019Button[] buttons;
        public Transform tip;

        public void CheckCombination()
        {
            // The considered flags are kept between clicks, so they are cleared before every
            // check.
            for (int i = 0; i < requirements.Length; i++)
            {
                requirements[i].considered = false;
            }

            for (int i = 0; i < buttons.Length; i++)
            {
                ConsideRequirement(buttons[i].GetState());
            }

            for (int i = 0; i < requirements.Length; i++)
            {
                if (!requirements[i].considered)
                {
                    return;
                }
            }
            
            for (int i = 0; i < buttons.Length; i++)
            {
                buttons[i].TurnOff();
            }
            
            AudioManager.Instance.PlaySound("Puzzle");
            
            // The move starts after the one-second delay and lasts two seconds. The level
            // therefore completes about three seconds after success.
            tip.DOLocalMoveY(8, 2).SetEase(Ease.InBack).SetDelay(1).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            }).OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Gears");
            });
            
        }

        /// <summary>
        /// Marks only the first unmarked requirement whose sprite matches. If two requirements
        /// share a sprite, one matching button marks only one of them.
        /// </summary>
        private bool ConsideRequirement(Sprite state)
        {
            for (int i = 0; i < requirements.Length; i++)
            {
                if (requirements[i].state.Equals(state) && !requirements[i].considered)
                {
                    requirements[i].considered = true;
                    return true;
                }
            }

            return false;
        }
    }
}
