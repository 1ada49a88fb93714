/*
 * Shows a hint overlay: a cell scaled to a w-by-h block at a given position, plus a hand that
 * keeps sliding from the target along the block's longer axis. show resizes and places the
 * overlay, then starts the loop; hide stops it.
 */
using UnityEngine;
using DG.Tweening;

public class HuaRoadTips : MonoBehaviour
{
    public Transform cell;
    public float cellSize;
    public float gridSize;
    public Transform hand;
    private Vector2 movePos;

    public void show(Transform target, Vector3 pos, int w, int h)
    {
        // DOTween.Clear kills every tween, not just this hint's, so showing again never stacks
        // hand loops.
        DOTween.Clear();
        Vector3 scale = cell.localScale;
        scale.x = cellSize * w;
        scale.y = cellSize * h;
        cell.localScale = scale;
        this.gameObject.SetActive(true);
        transform.position = pos;
        playHandAnim(target, pos, w, h);
    }

    public void playHandAnim(Transform target, Vector3 pos, int w, int h)
    {
        hand.position = target.position;
        // A square block (w equal to h) slides down. For example, w=2 with gridSize 1 moves the
        // hand to local x 1.
        if (w > h)
        {
            movePos.x = gridSize / 2 * w;
            movePos.y = hand.localPosition.y;
            // Each finished move snaps the hand back to the target and repeats until the tweens
            // are cleared.
            hand.DOLocalMove(movePos, 1).onComplete = () =>
            {
                playHandAnim(target, pos, w, h);
            };
        }
        else
        {
            movePos.x = hand.localPosition.x;
            movePos.y = -gridSize / 2 * h;
            hand.DOLocalMove(movePos, 1).onComplete = () =>
            {
                playHandAnim(target, pos, w, h);
            };
        }
    }

    public void hide()
    {
        DOTween.Clear();
        this.gameObject.SetActive(false);
    }
}
