/*
 * Sizes each block's box collider to its Image child's rect size on Start, so collisions match the
 * drawn block.
 */
using Helper;
using UnityEngine;

namespace Level21
{
    public class BlockItem : MonoBehaviour
    {
        public RectTransform imageRect;
        public bool isRed = true;

        private void Start()
        {
            imageRect = TransformHelper.FindChildByName(transform, "Image").GetComponentInChildren<RectTransform>();
            this.GetComponent<BoxCollider2D>().size = imageRect.sizeDelta;
        }
    }
}
