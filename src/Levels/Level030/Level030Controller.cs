/*
 * Runs a multi-step colour puzzle. Each step shows its gem sprites and needs a set count of red,
 * blue and purple entries. Stone buttons set a pending colour, and releasing one adds that colour
 * to the counts. The chain then submits the counts through ApplyInput. A correct submission moves
 * to the next step and lights one more indicator, a wrong one goes back to step zero, and the
 * counts are cleared after every submission. Passing the last step turns off the chain collider
 * and completes the level.
 */
using UnityEngine;

namespace Game.Levels.Level030
{
    public class Level030Controller : MonoBehaviour
    {
        /// <summary>
        /// The order of values matters: Red, Blue and Purple are 0, 1 and 2 and index the input
        /// counts, and None marks that no colour is pending.
        /// </summary>
        public enum PuzzleColor
        {
            Red,
            Blue,
            Purple,
            None
        }

        [System.Serializable]
        public class GemData
        {
            public SpriteRenderer gem;
            public Sprite color;
        }

        [System.Serializable]
        public class StepData
        {
            public GemData[] gems;
            /// <summary>
            /// Required counts, indexed the same way as the input counts (Red, Blue, Purple).
            /// </summary>
            public int[] requirements;

            public void ShowGems()
            {
                for (int i = 0; i < gems.Length; i++)
                {
                    gems[i].gem.sprite = gems[i].color;
                }
            }

            /// <summary>
            /// Compares the counts one by one: with requirements {2, 0, 1} the input must be two
            /// reds, no blue and one purple. Input slots past requirements.Length are not checked.
            /// </summary>
            public bool CheckInput(int[] input)
            {
                for (int i = 0; i < requirements.Length; i++)
                {
                    if (requirements[i] != input[i])
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        public Collider2D chainCollider;
        
        public StepData[] puzzleSteps;
        public SpriteRenderer[] gems;
        public SpriteRenderer[] indicators;

        public Sprite whiteColorSprite;
        public Sprite indicatorOn;
        public Sprite indicatorOff;

        private int _currentStep;
        /// <summary>
        /// Entered counts per colour, indexed by PuzzleColor value. EnterColor never adds None, so
        /// three slots cover Red, Blue and Purple.
        /// </summary>
        private int[] _currenInput = new int[3] { 0, 0, 0 };
        /// <summary>
        /// The pending colour, set by PerformColor and used up by EnterColor.
        /// </summary>
        private PuzzleColor _performedColor = PuzzleColor.None;

        private void Start()
        {
            UpdateState();
        }

        public PuzzleColor GetPerformedColor()
        {
            return _performedColor;
        }
        
        /// <summary>
        /// Every gem is reset to the white sprite first, so a gem the current step does not set
        /// shows white. After the last step no step's gems are shown.
        /// </summary>
        public void UpdateState()
        {
            for (int i = 0; i < gems.Length; i++)
            {
                gems[i].sprite = whiteColorSprite;
            }
            
            if (_currentStep < puzzleSteps.Length)
            {
                puzzleSteps[_currentStep].ShowGems();
            }

            // Indicators below the current step are on: at step 2, indicators 0 and 1 are on and
            // the rest are off.
            for (int i = 0; i < indicators.Length; i++)
            {
                if (i < _currentStep)
                {
                    indicators[i].sprite = indicatorOn;
                }
                else
                {
                    indicators[i].sprite = indicatorOff;
                }
            }
        }

        /// <summary>
        /// A second colour that comes before the first is entered makes the pending colour Purple,
        /// whatever the two colours are. Pressing Red and Blue together enters one Purple.
        /// </summary>
        public void PerformColor(PuzzleColor color)
        {
            if (_performedColor == PuzzleColor.None)
            {
                _performedColor = color;
            }
            else
            {
                _performedColor = PuzzleColor.Purple;
            }
        }

        /// <summary>
        /// Adds one to the count for the pending colour and clears it. With no colour pending it
        /// does nothing, so when two buttons are held, the first release enters Purple and the
        /// second enters nothing.
        /// </summary>
        public void EnterColor()
        {
            if (_performedColor != PuzzleColor.None)
            {
                _currenInput[(int)_performedColor]++;
                _performedColor = PuzzleColor.None;
            }
        }

        /// <summary>
        /// Indexes puzzleSteps with _currentStep, so it must not be called once the final step has
        /// been passed.
        /// </summary>
        public void ApplyInput()
        {
            if (puzzleSteps[_currentStep].CheckInput(_currenInput))
            {
                _currentStep++;
                UpdateState();
                
                Game.Managers.AudioManager.Instance.PlaySound("Success");
                
                if (_currentStep >= puzzleSteps.Length)
                {
                    chainCollider.enabled = false;
                    
                    Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
                    Game.Managers.GameManager.Instance.CompleteLevel();
                }
            }
            else
            {
                Game.Managers.AudioManager.Instance.PlaySound("Error");
                // A wrong submission sends the puzzle back to the first step, not just to the
                // start of the current one.
                _currentStep = 0;
                UpdateState();
            }
            
            // Counts are cleared after both success and failure, so each submission starts from
            // zero.
            for (int i = 0; i < _currenInput.Length; i++)
            {
                _currenInput[i] = 0;
            }
        }
    }
}
