/*
 * Pops the sprite in from zero scale and full transparency to full size and opaque white over time
 * seconds, then shrinks and fades it back out. When isVictory is set, the end of the fade-out
 * reports a victory.
 */
using UnityEngine;
using DG.Tweening;

public class ShowBigToSmallEffect : MonoBehaviour
{
    public float time = 0.5f;
    public bool isVictory;
    void Start()
    {
        SpriteRenderer render = GetComponent<SpriteRenderer>();
        render.color = new Color(1,1,1,0);
        transform.localScale = Vector3.zero;
        transform.DOScale(Vector3.one, time);
        render.DOColor(Color.white,time).onComplete = () =>
        {
            transform.DOScale(Vector3.zero, time);
            render.DOColor(new Color(1, 1, 1, 0), time).onComplete = () =>
            {
                if (isVictory)
                {
                    StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
                }
            };
        };
        
    }
   
}
