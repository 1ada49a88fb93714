/*
 * Drives one scene item that the player taps or drags. Each frame Update raycasts at the pointer
 * for this object's collider and, by equiptType, either adds the item to the bag window, drags it
 * onto a target matched by object name, or treats it as a click. A successful use lowers
 * clickCount and calls PlayAnimation, which either queues named clips on the GameAnimationMgr
 * singleton or calls Finish and unityEvent at once. Update returns early during GameOver or
 * GamePlayingAnim, and the animation manager sets the latter while its clips run, so input waits
 * for the queue to finish.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

[System.Serializable]
public class FinishEvent : UnityEvent<RaycastHit2D, BaseEquipt>
{
}

[System.Serializable]
public class PlayAnimationEndEvent : UnityEvent<string,RaycastHit2D, BaseEquipt>
{
}

[System.Serializable]
public class OnclikEvent : UnityEvent<UIBaseEquipt, BaseEquipt>
{
}

public class BaseEquipt : MonoBehaviour
{
    public GameResult gameResult;
    /// <summary>
    /// Clips to queue on use. PlayAnimation empties this list, either all at once or one name at a
    /// time, so a later use with an empty list goes to Finish instead.
    /// </summary>
    public List<string> animationClipName;
    public bool isContinuePlayAnimation = true;
    public Sprite sprite;
    /// <summary>
    /// Names of GameObjects that accept this item when it is dropped on them. They are compared
    /// with the hit object's name, not its tag.
    /// </summary>
    public List<string> targetTags = new List<string>();
    public EquiptType equiptType;
    public Vector3 initPosition;
    public Collider2D mCollider;
    public SpriteRenderer spriteRenderer;
    public UIBaseEquipt uIBaseEquipt;
    public bool isCanUse = true;
    public bool isUsed;
    public int initOrder;
    public bool isActiveAfterClick;
    public bool isInBag;
    public bool isDrag;
    /// <summary>
    /// Uses left. Each successful tap or drop subtracts one, and reaching zero switches the item
    /// off in the ways shown in Update.
    /// </summary>
    public int clickCount = 1;
    public bool isHideUI = true;
    public bool isCanClick = true;
    public Sprite targetSprite;
    public Transform targetTransform;


    [SerializeField]
    public FinishEvent unityEvent;

    [SerializeField]
    public OnclikEvent onclikEvent;

    [SerializeField]
    public PlayAnimationEndEvent playAnimationEndEvent;

    void Awake()
    {
        // These values are read once, so initPosition and initOrder are the resting state that
        // drags tween and restore back to.
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        sprite = spriteRenderer.sprite;
        mCollider = GetComponent<Collider2D>();
        initPosition = transform.position;
        initOrder = spriteRenderer.sortingOrder;
        // An item that starts in the bag registers its bag entry later, through the time manager
        // with a delay of 100, rather than during Awake.
        if (isInBag)
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
            {
                InBag();
            }, 100);

        }

    }
    public virtual void OnBeginDrag()
    {
    }

    public virtual void OnDrag()
    {
    }

    public virtual void OnEndDrag()
    {
    }

    public virtual void ButtonClick()
    {

    }


    protected virtual void Update()
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }

        // A tap that hits a UI element must not also reach scene items underneath it; a drag
        // under way still follows the pointer and ends on release.
        if (!isDrag && UIRoot.CheckGuiRaycastObjects())
        {
            return;
        }

        switch (equiptType)
        {
            case EquiptType.UIDrag:
                if (Input.GetMouseButtonDown(0))
                {
                    if (!isCanClick)
                    {
                        return;
                    }
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                    // InBag sets isInBag, so after the first tap this branch no longer fires and
                    // no second bag entry is created.
                    if (!isInBag && hit.collider == GetComponent<Collider2D>())
                    {
                        Print.Log(hit.collider.name);
                        InBag();
                        // Example: with clickCount 1 the tap leaves 0, so the object and its
                        // collider are switched off. The SetActive call after the event then makes
                        // the object active again only if isActiveAfterClick is set, and the
                        // collider stays off either way.
                        clickCount--;
                        if (clickCount <= 0)
                        {
                            gameObject.SetActive(false);
                            mCollider.enabled = false;
                        }
                        onclikEvent?.Invoke(uIBaseEquipt,this);
                        gameObject.SetActive(isActiveAfterClick);
                    }
                }
                break;
            case EquiptType.Drag:
                if (Input.GetMouseButtonDown(0))
                {
                    if (!isDrag && Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward).collider == GetComponent<Collider2D>())
                    {
                        // The Animator is paused for the drag. The collider is switched off so
                        // that the release raycast finds what lies under the item, not the item
                        // itself, and sorting order 1000 draws it above other sprites.
                        SingletonMono<GameAnimationMgr>.Instance.CloseAnimator();
                        isDrag = true;
                        mCollider.enabled = false;
                        spriteRenderer.sortingOrder = 1000;
                        this.OnBeginDrag();
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    if (isDrag)
                    {
                        // The pointer maps to a world point, and z is forced to 0 so the item
                        // stays on the sprite plane.
                        var screenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
                        this.transform.position = Camera.main.ScreenToWorldPoint(screenPos);
                        transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                        this.OnDrag();
                    }
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                    // Released over nothing or over a UI element: the item tweens back home and
                    // only then is dragging cleared and the collider turned back on.
                    if (hit.collider == null || UIRoot.CheckGuiRaycastObjects())
                    {
                        transform.DOMove(initPosition, 0.2f).onComplete = delegate
                        {
                            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
                            mCollider.enabled = true;
                            spriteRenderer.sortingOrder = initOrder;
                            isDrag = false;
                            this.OnEndDrag();
                        };
                        return;
                    }
                    // Only the first target name that matches is used. A release without a drag in
                    // progress matches nothing.
                    foreach (var item in targetTags)
                    {
                        if (hit.collider.gameObject.name == item && isDrag)
                        {
                            // Reaching zero disables this component, so Update stops running for
                            // it, and the collider stays off from the drag.
                            clickCount--;
                            if (clickCount <= 0)
                            {

                                enabled = false;
                            }
                            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
                            spriteRenderer.sortingOrder = initOrder;
                            isDrag = false;
                            Hide();
                            PlayAnimation(hit);
                            break;
                        }
                    }

                    // This also runs after a match. With clickCount 2, a drop on a target leaves
                    // 1, the clip plays, and the item tweens home and can be dragged again. At 0
                    // no tween runs.
                    if (clickCount > 0)
                    {
                        transform.DOMove(initPosition, 0.2f).onComplete = delegate
                        {
                            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
                            mCollider.enabled = true;
                            spriteRenderer.sortingOrder = initOrder;
                            isDrag = false;
                            this.OnEndDrag();
                        };
                    }
                }
                break;
            case EquiptType.Click:
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    return;
                }
                if (Input.GetMouseButtonDown(0)&&isCanClick)
                {
                   
                    var screenPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(screenPos), Vector3.forward);
                    if (hit.collider == GetComponent<Collider2D>())
                    {
                        Print.Log(hit.collider.gameObject.name);
                        clickCount--;
                        // The last use clears isCanClick and disables the component, so no further
                        // taps are read.
                        if (clickCount <= 0)
                        {
                            isCanClick = false;
                            enabled = false;
                        }
                        PlayAnimation(hit);

                    }
                }
                break;
            default:
                break;
        }

    }

    public void PlayAnimation(RaycastHit2D hit)
    {
        if (animationClipName.Count > 0)
        {
            // Example: with clips A and B and isContinuePlayAnimation set, both are queued, each
            // raises playAnimationEndEvent with its own name when it ends, and the list is then
            // cleared.
            if (isContinuePlayAnimation)
            {
                foreach (var name in animationClipName)
                {
                    SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(name, () =>
                    {
                        playAnimationEndEvent.Invoke(name,hit,this);

                    }));
                }
                animationClipName.Clear();

            }

            else
            {
                // In this mode the clip played is the one named after the hit object, and that
                // name is removed from the list. For example, list [Door, Box] and a drop on Door
                // queues Door and leaves [Box].
                string clip = hit.collider.gameObject.name;
                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(clip, () =>
                {
                    playAnimationEndEvent.Invoke(clip, hit, this);
                }));
                animationClipName.Remove(hit.collider.gameObject.name);
            }
            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
        }
        else
        {
            Finish(hit);
            unityEvent?.Invoke(hit, this);
        }

        // Replaces every listener on the manager's finish event, so the level result is reported
        // when the manager next signals that its queue is empty.
        if (gameResult != GameResult.NONE)
        {
            SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.RemoveAllListeners();
            SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.AddListener((value) =>
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
            });
        }
    }

    public virtual void Finish(RaycastHit2D hit)
    {
    }

    public virtual void ChangeSprite()
    {
        transform.position = targetTransform.position;
        spriteRenderer.sprite = targetSprite;
    }

    public virtual void ResetTransform()
    {
        transform.position = targetTransform.position;
        transform.localEulerAngles = targetTransform.localEulerAngles;
    }

    /// <summary>
    /// The parameter hides the field of the same name, so the move uses the transform passed in.
    /// The action runs after the 0.1 second tween.
    /// </summary>
    public virtual void GotoTargetPos(Transform targetTransform, UnityAction unityAction = null)
    {
        transform.DOMove(targetTransform.position, 0.1f).onComplete = delegate
        {
            unityAction?.Invoke();
        };
    }

    /// <summary>
    /// Fades the given renderer, not necessarily this item's, to transparent white over time
    /// seconds, which also sets its RGB to white. Able does the reverse, fading to opaque white.
    /// </summary>
    public void Disable(SpriteRenderer spriteRenderer, float time = 2, UnityAction action = null)
    {
        spriteRenderer.DOColor(new Color(1, 1, 1, 0), time).onComplete = delegate
        {
            action?.Invoke();

        };
    }

    public void Able(SpriteRenderer spriteRenderer, float time = 2, UnityAction action = null)
    {
        spriteRenderer.DOColor(new Color(1, 1, 1, 1), time).onComplete = delegate
        {
            action?.Invoke();

        };
    }

    public void InBag()
    {
        // Sets isInBag first, then opens the equipment window and keeps the entry it creates,
        // which onclikEvent later passes on.
        isInBag = true;
        EquitmentWindow equitmentWindow = (EquitmentWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.EquitmentWindow, AnimationDirection.None, 0.2f);
        uIBaseEquipt = equitmentWindow.CreateEquiptment(this, true);

    }

    public void Hide()
    {
        gameObject.SetActive(isActiveAfterClick);
    }




}
