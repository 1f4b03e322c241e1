/*
 * While dragged, a lens object is shown and its material's main texture offset follows the drag
 * target's world position. A 9.6 by 10 unit area maps onto the offset.
 */
using Game.Behaviours;
using UnityEngine;

namespace Game.Levels.Level042
{
    public class Level042Lens : DragBehaviour
    {
        public Material lensMaterial;
        public GameObject lens;

        public override void OnPointerDownEvent()
        {
            UpdateLens();
            lens.SetActive(true);
        }

        public override void OnPointerUpEvent()
        {
            lens.SetActive(false);
        }

        public override void OnDragEvent()
        {
            UpdateLens();
        }

        private void UpdateLens()
        {
            // At world x 0.5, y 1.9 the offset is (0.5, 0.5), and each further 9.6 units in x or
            // 10 in y shifts it by 1.
            lensMaterial.SetTextureOffset("_MainTex", new Vector2((dragTarget.position.x + 4.8f - 0.5f)/9.6f, (dragTarget.position.y + 5f - 1.9f)/10f));
        }
    }
}
