/*
 * Slot in a digit circle that is valid when the digit value it currently holds equals its required
 * value.
 */
using UnityEngine;

namespace Game.Levels.Level044
{
    public class Level044Cell : MonoBehaviour
    {
        public Transform digit;
        public int digitValue;
        public int requiredValue;

        public bool Valid()
        {
            return requiredValue == digitValue;
        }
    }
}
