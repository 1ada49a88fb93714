/*
 * Animates one collectable piece: it appears from zero scale, swells to 1.3, settles to 1, then
 * tweens to a target position. On arrival it runs the caller's action and hands itself back to the
 * pool under CoinCollectMgr. SetTarget is the only entry point and must be called on every reuse,
 * since it resets scale and starts the sequence.
 */
using DG.Tweening;
using UnityEngine;

public class CoinMoveCtrl : MonoBehaviour
{
    private float speed = 3000;
    private Vector3 targetPos;

    private System.Action action;

    /// <summary>
    /// Duration in seconds of the flight tween in MoToTarget; a value set in the inspector replaces
    /// the default of 10.
    /// </summary>
    public float time = 10f;

    public AnimationCurve curve;

    public void SetTarget(Vector3 targetPos, System.Action action)
    {
        this.targetPos = targetPos;
        this.action = action;
        this.speed = 3000;

        // Pooled pieces come back at whatever scale they last had, so each run starts again from
        // zero.
        transform.localScale = Vector3.zero;

        transform.DOScale(Vector3.one * 1.3f, 0.5f).onComplete = () =>
        {
            transform.DOScale(Vector3.one, 0.1f).onComplete = () =>
            {

                MoToTarget();
            };

        };
    }

    private System.Collections.IEnumerator Move()
    {
        while (true)
        {
            // Moves at up to speed units per second and stops once within 0.1 of the target, then
            // runs the action and returns to the pool.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, Time.deltaTime * speed);
            var distance = Vector3.Distance(transform.position, targetPos);
            if (distance < 0.1f)
            {
                action?.Invoke();

                MonoSingleton<ModuleManager>.Instance.poolManager.CollectObject(
                    gameObject,
                    CoinCollectMgr.Instance.transform);
                break;
            }

            yield return null;
        }


    }

    void MoToTarget()
    {
        // The action runs before the piece is collected, while the piece still sits at the target.
        transform.DOMove(targetPos, time).onComplete = () =>
        {
            action?.Invoke();

            MonoSingleton<ModuleManager>.Instance.poolManager.CollectObject(
                gameObject,
                CoinCollectMgr.Instance.transform);



        };

        transform.DOMoveX(targetPos.x, time).SetEase(Ease.Linear);


    }
}
