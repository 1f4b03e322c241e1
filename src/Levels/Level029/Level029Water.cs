/*
 * Holds the colour of a liquid that bottles are filled from or poured into. An empty bottle takes
 * the current colour. Pouring from a full bottle mixes its colour with the current one through the
 * recipe list, and the sprite tint is tweened to the result. Recipes match in either order, and a
 * pair with no recipe gives White.
 */
using DG.Tweening;
using UnityEngine;

namespace Game.Levels.Level029
{
    public class Level029Water : MonoBehaviour
    {
        /// <summary>
        /// Empty and X have no colour of their own; GetColorByWaterCode falls back to colorWhite
        /// for them, as it does for White.
        /// </summary>
        public enum WaterColor
        {
            Empty,
            X,
            Blue,
            Yellow,
            Red,
            Orange,
            Purple,
            Green,
            White
        }

        [System.Serializable]
        public class Recipe
        {
            public WaterColor ingredientFirst;
            public WaterColor ingredientSecond;
            public WaterColor result;
            public bool playSound;

            /// <summary>
            /// A recipe fits its pair in either order: one with Blue and Yellow accepts (Blue,
            /// Yellow) and (Yellow, Blue).
            /// </summary>
            public bool Suitable(WaterColor proposedIngredientFirst, WaterColor proposedIngredientSecond)
            {
                // && binds tighter than ||, so this tests the straight pair or the swapped pair.
                if (proposedIngredientFirst == ingredientFirst && proposedIngredientSecond == ingredientSecond || 
                    proposedIngredientFirst == ingredientSecond && proposedIngredientSecond == ingredientFirst)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// The current colour of this water, set in the inspector and replaced by each mix.
        /// </summary>
        public WaterColor waterColor;

        public Recipe[] recipes;
        
        public Color colorBlue;
        public Color colorYellow;
        public Color colorRed;
        public Color colorOrange;
        public Color colorPurple;
        public Color colorGreen;
        public Color colorWhite;

        private SpriteRenderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Every value without its own case, including Empty, X and White, falls to the default and
        /// returns colorWhite.
        /// </summary>
        Color GetColorByWaterCode(WaterColor waterColor)
        {
            switch (waterColor)
            {
                case WaterColor.Blue:
                {
                    return colorBlue;
                }
                case WaterColor.Yellow:
                {
                    return colorYellow;
                }
                case WaterColor.Red:
                {
                    return colorRed;
                }
                case WaterColor.Orange:
                {
                    return colorOrange;
                }
                case WaterColor.Purple:
                {
                    return colorPurple;
                }
                case WaterColor.Green:
                {
                    return colorGreen;
                }
                default:
                {
                    return colorWhite;
                }
            }
        }

        public void UseBottle(Level029Bottle bottle)
        {
            if (bottle.empty)
            {
                
                // Filling leaves this water's colour and tint unchanged.
                bottle.SetWaterColor(waterColor);
                
                Game.Managers.AudioManager.Instance.PlaySound("Water");
            }
            else
            {
                Game.Managers.AudioManager.Instance.PlaySound("WaterOut");
                
                // This method leaves the bottle untouched; only this water takes the mixed colour.
                WaterColor result = Mix(waterColor, bottle.waterColor);
                waterColor = result;

                // DOColor tweens the tint to the new colour over 0.3 seconds instead of switching
                // it at once.
                _renderer.DOColor(GetColorByWaterCode(waterColor), 0.3f);
            }
        }
        
        /// <summary>
        /// Returns the result of the first fitting recipe in array order, so when two recipes share
        /// a pair the earlier one wins. With no match it returns White and plays no cauldron sound.
        /// </summary>
        WaterColor Mix(WaterColor ingredientFirst, WaterColor ingredientSecond)
        {
            for (int i = 0; i < recipes.Length; i++)
            {
                if (recipes[i].Suitable(ingredientFirst, ingredientSecond))
                {
                    if (recipes[i].playSound)
                    {
                        Game.Managers.AudioManager.Instance.PlaySound("Cauldron");
                    }
                    return recipes[i].result;
                }
            }

            return WaterColor.White;
        }
    }
}
