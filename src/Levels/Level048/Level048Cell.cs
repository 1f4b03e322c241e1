/*
 * Cell of a rotating digit circle; Valid holds when its current digit value equals the required
 * one.
 */
using UnityEngine;

namespace Game.Levels.Level048
{
    public class Level048Cell : MonoBehaviour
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
