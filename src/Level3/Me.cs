/*
 * Walks the character between the two screen halves with one-second DOTween moves, flips the
 * sprite to face the direction of travel, and can swap in a sad sprite.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3
{
    public class Me : MonoBehaviour
    {
        public Sprite sadSprite;
        public float endX = 5;
        private SpriteRenderer spriteRenderer;
        private float initX;
        private void Start()
        {
            // Start caches the starting x that GotoLeft returns to, plus the renderer all three
            // methods use, so those methods depend on Start having run.
            initX = transform.position.x;
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void GotoRight()
        {
            spriteRenderer.flipX = true;
            transform.DOMoveX(endX, 1);
        }

        public void GotoLeft()
        {
            spriteRenderer.flipX = false;
            transform.DOMoveX(initX, 1);
        }

        public void Sad(bool flipX = true)
        {
            spriteRenderer.sprite = sadSprite;
            spriteRenderer.flipX = flipX;
        }
    }
}
