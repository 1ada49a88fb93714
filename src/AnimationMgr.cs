/*
 * Provides reusable DOTween animations for panels and sprites: pop-in and shrink-out scaling,
 * fade-and-rise tips, horizontal slides and sprite fades. Each method starts its tweens on the
 * given object and returns at once. Where a callback is accepted, it runs when the last tween
 * finishes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class AnimationMgr : MonoSingleton<AnimationMgr>
{
    /// <summary>
    /// 弹动效果
    /// </summary>
    public AnimationCurve curve;
    /// <summary>
    /// 打开窗口动画
    /// </summary>
    /// <param name="transform">弹出的节点</param>
    /// <param name="unityAction">回调方法</param>
    public void OpenWindowAnimation(Transform transform, UnityAction unityAction = null, bool SetUpdate = true)
    {
        // Starting from zero makes the window grow out of nothing. The first tween overshoots to
        // 1.1 in 0.5 s, and its completion starts a 0.1 s settle back to 1. Only then does the
        // callback run. SetUpdate(true) keeps both tweens running while Time.timeScale is 0.
        transform.localScale=Vector3.zero;
            transform.DOScale(Vector3.one * 1.1f, 0.5f).SetEase(Ease.InOutExpo).SetUpdate(SetUpdate).onComplete = () =>
            {
                transform.DOScale(Vector3.one, 0.1f).SetEase(Ease.InOutExpo).SetUpdate(SetUpdate).onComplete = () =>
                {
                    unityAction?.Invoke();
                };
            };
    }
    /// <summary>
    /// 关闭窗口动画
    /// </summary>
    /// <param name="unityAction"></param>
    public void CloseWindowAnimation(Transform transform, UnityAction unityAction = null)
    {
        // Uses the default update, so unlike the opening animation it follows Time.timeScale. The
        // callback fires when the 0.1 s shrink ends.
        transform.DOScale(Vector3.zero, 0.1f).onComplete = () =>
        {
            unityAction?.Invoke();
        };
    }
    /// <summary>
    /// 界面提示显示
    /// </summary>
    /// <param name="canvasGroup"></param>
    /// 向上移动，然后消失
    public void TipsDisable(CanvasGroup canvasGroup, UnityAction unityAction)
    {
        // The fade and the rise run in parallel over 3 s and end together, so hanging the callback
        // on the move alone is enough.
        canvasGroup.DOFade(0, 3);
        canvasGroup.transform.DOLocalMoveY(300, 3).onComplete = () =>
        {
            unityAction?.Invoke();
        };
    }
    /// <summary>
    /// 设置Y轴11动
    /// </summary>
    /// <param name="transform"></param>
    public void UpToDown(Transform transform)
    {
        // Also resets x and z to 0, so the panel always drops in from directly above its parent's
        // centre.
        transform.localPosition = new Vector3(0, 1000, 0);
        transform.DOLocalMoveY(0, 0.3f);
    }
    public void LeftToRight(Transform transform, float right = 2000)
    {
        transform.DOLocalMoveX(right, 0.3f);
    }

    public void RightToLeft(Transform transform)
    {
        transform.DOLocalMoveX(-2000, 0.3f);
    }
    /// <summary>
    /// 移动
    /// </summary>
    /// <param name="transform"></param>
    public void GotoCenter(Transform transform, float time = 0.3f)
    {
        transform.DOLocalMoveX(0, time);
    }
    /// <summary>
    /// 渐变消失
    /// </summary>
    /// <param name="spriteRenderer"></param>
    public void Disable(SpriteRenderer spriteRenderer, float time = 2.0f, UnityAction action = null)
    {
        // Tweens to transparent white, so any tint the sprite had is replaced while it fades.
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), time).onComplete = () =>
                {
                    action?.Invoke();
                };
    }
}
