/*
 * Runs one rotating symbol wheel of the puzzle: each turn steps currentSymbolID with wraparound,
 * slides the current icon out while a second icon carrying the new symbol slides in, and then asks
 * the controller to check the puzzle. Two icon transforms and two renderers trade roles as active
 * and side, the renderers at the start of a turn and the transforms at its end. The buttons stay
 * off for the whole half-second slide, and stay off for good once Disable has run.
 */
using UnityEngine;
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;


namespace Game.Levels.Level024
{
    public class Level024Cell : MonoBehaviour
    {
        public Sprite[] symbols;
        public Sprite[] buttonsStates;
        public SpriteRenderer[] buttonsRenderers;
        public int currentSymbolID;
        public int requiredSymbolID;
        public Transform activeIcon;
        public Transform sideIcon;
        public SpriteRenderer activeSpriteRenderer;
        public SpriteRenderer sideSpriteRenderer;
        public Collider2D[] buttonsColliders;
        public Level024Controller controller;
        private bool _disabled;



        private void Start()
        {
            activeSpriteRenderer.sprite = symbols[currentSymbolID];
        }


        /// <summary>
        /// Decrements the index; the outgoing icon slides right to x 1.5 while the incoming one
        /// starts at -1.5, and the right button (index 1) shows its pressed sprite until the turn
        /// ends.
        /// </summary>
        public void TurnRight()
        {
            AudioManager.Instance.PlaySound("Clicks");
            currentSymbolID--;
            OnTurnBegin();
            activeIcon.DOLocalMoveX(1.5f, 0.5f);
            sideIcon.localPosition = Vector3.left * 1.5f;
            sideIcon.DOLocalMoveX(0, 0.5f).OnComplete(OnTurnComplete);
            buttonsRenderers[1].sprite = buttonsStates[1];
        }


        public void TurnLeft()
        {
            AudioManager.Instance.PlaySound("Clicks");
            currentSymbolID++;
            OnTurnBegin();
            activeIcon.DOLocalMoveX(-1.5f, 0.5f);
            sideIcon.localPosition = Vector3.right * 1.5f;
            sideIcon.DOLocalMoveX(0, 0.5f).OnComplete(OnTurnComplete);
            buttonsRenderers[0].sprite = buttonsStates[1];
        }


        /// <summary>
        /// Runs when the incoming icon reaches x 0, which then becomes activeIcon. _disabled keeps
        /// the buttons off if the controller disabled this cell while it was still turning.
        /// </summary>
        private void OnTurnComplete()
        {
            Transform tempIcon = sideIcon;
            sideIcon = activeIcon;
            activeIcon = tempIcon;
            SwitchButtonsState(!_disabled);

            controller.CheckPuzzle();
        }



        /// <summary>
        /// Wraps before the sprite lookup, e.g. with four symbols ID 4 becomes 0 and -1 becomes 3.
        /// The new symbol goes on the side renderer, which is then swapped in as the active one.
        /// </summary>
        private void OnTurnBegin()
        {
            if (currentSymbolID >= symbols.Length)
            {
                currentSymbolID = 0;
            }
            else if (currentSymbolID < 0)
            {
                currentSymbolID = symbols.Length - 1;
            }

            sideSpriteRenderer.sprite = symbols[currentSymbolID];
            SpriteRenderer tempSpriteRenderer = sideSpriteRenderer;
            sideSpriteRenderer = activeSpriteRenderer;
            activeSpriteRenderer = tempSpriteRenderer;
            SwitchButtonsState(false);
        }


        private void SwitchButtonsState(bool state)
        {
            for (int i = 0; i < buttonsColliders.Length; i++)
            {
                buttonsColliders[i].enabled = state;
                if (state)
                {
                    buttonsRenderers[i].sprite = buttonsStates[0];
                }
            }
        }


        public void Disable()
        {
            _disabled = true;
            SwitchButtonsState(false);

            for (int i = 0; i < buttonsRenderers.Length; i++)
            {
                buttonsRenderers[i].DOFade(0, 0.5f);
            }
        }


        public bool Valid()
        {
            return requiredSymbolID == currentSymbolID;
        }
    }
}
