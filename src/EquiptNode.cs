/*
 * Handles one piece of scene equipment and how the player uses it, according to equiptType. UIDrag
 * puts the clicked item into the bag window, Drag lets it be dragged in the world and dropped onto
 * a target, and Click uses it in place. A drop or click runs a CallbackData in a fixed order:
 * first triggerEvent, then either its queued animation clips through GameAnimationMgr or
 * finishEvent at once, then any game result. useCount and currUiNodeNum are shared with
 * UiEquiptNode, whose bag nodes are created through InBag and lower currUiNodeNum when they go
 * away.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 单个装备的类
/// </summary>
public class EquiptNode : MonoBehaviour
{
    /// <summary>
    /// World uses left. Reaching 0 or below hides this object, and ToInitPos stops moving it when
    /// the count is exactly 0.
    /// </summary>
    public int useCount = 1;  //装备的使用次数

    /// <summary>
    /// Copied into each new UiEquiptNode's own useCount by its Init.
    /// </summary>
    public int uiNodeUseCount = 1;  //ui使用次数，如果装备使用次数与ui使用次数不一致，点击一次对应装备，会让对应装备滚动到该处

    /// <summary>
    /// InBag refuses to create another bag node once currUiNodeNum reaches this value.
    /// </summary>
    public int maxUiNodeNum = 1;   //最大UI节点数量
    public EquiptType equiptType;
    public List<CallbackData> callbackDataList;  //与数据关联的事件

    [HideInInspector]
    public List<UiEquiptNode> uiEquiptNodes=new List<UiEquiptNode>();

    /// <summary>
    /// Entry used by Click and UIDrag handling and by bag-node clicks; Drag mode and bag drops pick
    /// an entry from callbackDataList by target name instead.
    /// </summary>
    public CallbackData currCallbackData;  //当前的任务

    /// <summary>
    /// Read by UiEquiptNode.OnEndDrag; false sends a dropped bag node back to its slot without
    /// running any entry.
    /// </summary>
    public bool isCanUse = true;  //当前是否可用

    /// <summary>
    /// Raised by InBag, and lowered by UiEquiptNode.Hide and by a successful world drop.
    /// </summary>
    public int currUiNodeNum; //当前的节点数量


    /// <summary>
    /// When true, Awake schedules one doInBag(false) call, so the item starts in the bag with
    /// playAnim false.
    /// </summary>
    public bool inBagOnStart;   //true 开始自动放进背包 false 开始不放到背包里

    Collider2D mCollider;
    public Sprite sprite; //默认图片
    Vector3 initPosition;
    SpriteRenderer spriteRenderer;
    bool isDrag;
    /// <summary>
    /// Sorting order that ToInitPos restores after a drag has raised it to 1000.
    /// </summary>
    int initSort;

    private void Awake()
    {
        // The renderer may sit on a child or be absent; sprite and initSort are taken only when
        // one is found.
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        sprite = spriteRenderer?.sprite;
        if(spriteRenderer != null)
        initSort = spriteRenderer.sortingOrder;
        mCollider = GetComponent<Collider2D>();
        initPosition = transform.position;

        if (inBagOnStart)
        {
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate
            {
                doInBag(!inBagOnStart);
            }, 100);
        }
    }


    /// <summary>
    /// 添加到背包的逻辑，1.会判断使用次数如果没有使用次数了，就直接隐藏了，2.判断当前ui是否放置足够，然后判断生成node，若不能继续，直接返回
    /// </summary>
    /// <param name="playAnim"></param>
    public void doInBag(bool playAnim)
    {
        // A successful add spends one use. With useCount 1 and maxUiNodeNum 1, the first call
        // creates a bag node and hides this object, and a second call does nothing.
        if (InBag(playAnim))
        {
            useCount--;
            if (useCount <= 0)
            {
                Hide();   //这里是背包里使用 如果没有子弹就隐藏掉
            }
        }
    }
    /// <summary>
    /// 添加到背包
    /// </summary>
    bool InBag(bool playAnim)
    {
        if (currUiNodeNum >= maxUiNodeNum)
        {
            return false;
        }
        // Fewer than 1 use left means nothing can be added, even when UI slots remain.
        if (useCount < 1)
        {
            return false;
        }
        currUiNodeNum++;
        //增加一个装备
        EquitmentWindow window = (EquitmentWindow)MonoSingleton<ModuleManager>.Instance.windowManager.OpenWindow(WindowType.EquitmentWindow);
        // The equipment window is opened before the node is created, and the returned node is
        // tracked in uiEquiptNodes.
        uiEquiptNodes.Add(window.CreateEquiptment(this, playAnim));

        return true;
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Show()
    {
        gameObject.SetActive(true);
    }
	protected virtual void Update()
    {
        // No input is handled while the game is over or an animation is playing.
        if(StaticConstVariable.baseLevelMgr.GameState==GameState.GameOver|| StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }

        switch (equiptType)
        {
            //UI拖动 找装备 特殊情况 可以不用看
            case EquiptType.UIDrag:
                if (Input.GetMouseButtonDown(0))
                {
                    //UI优先 大家要养成先检测ui的习惯
                    if (UIRoot.CheckGuiRaycastObjects())
                    {
                        return;
                    }

                    RaycastHit2D hit = RayCastThis();
                    if (RayCastIsThis(hit))
                    {
                        // Clicking the world object adds it to the bag, then fires the current
                        // entry's click event with no UI node.
                        doInBag(!inBagOnStart);
                        currCallbackData.onclikEvent?.Invoke(null,this);
                        return;
                    }
                }
                break;
            //拖动
            case EquiptType.Drag:
                if (Input.GetMouseButtonDown(0))
                {
                    //UI优先 大家要养成先检测ui的习惯
                    if (UIRoot.CheckGuiRaycastObjects())
                    {
                        return;
                    }

                    // A drag starts only when the press hits this object's own collider. The
                    // collider is then disabled so the drop raycast can reach the target
                    // underneath, and sorting order 1000 draws the item above the scene.
                    if (!isDrag)
                    {
                        RaycastHit2D hit = RayCastThis();
                        if (RayCastIsThis(hit))
                        {
                                SingletonMono<GameAnimationMgr>.Instance.CloseAnimator();
                                isDrag = true;
                                mCollider.enabled = false;
                            if (spriteRenderer != null)
                                spriteRenderer.sortingOrder = 1000;
                            return;
                        }
                    }
                }
                else if (Input.GetMouseButton(0))
                {
                    //UI优先 大家要养成先检测ui的习惯
                    if (UIRoot.CheckGuiRaycastObjects())
                    {
                        return;
                    }

                    if (!isDrag)
                        return;
                    // Because of the else-if chain, the press frame runs only the mouse-down
                    // branch; later held frames move the item to the pointer's world position with
                    // z forced to 0.
                    Vector3 mFollowPos = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);

                    transform.position = Camera.main.ScreenToWorldPoint(mFollowPos);
                    transform.position = new Vector3(transform.position.x, transform.position.y, 0);
                    isDrag = true;
                }
                else if (Input.GetMouseButtonUp(0))
                {
                    //UI优先 大家要养成先检测ui的习惯
                    if (UIRoot.CheckGuiRaycastObjects())
                    {
                        // Released over UI: a dragged item goes back to its start position.
                        if (isDrag)
                            ToInitPos();
                        return;
                    }

                    if (!isDrag)
                        return;
                    RaycastHit2D hit = RayCastThis();
                    // Releasing over empty space sends the item back to initPosition.
                    if (hit.collider == null)
                    {
                        ToInitPos();
                        isDrag = false;
                    }
                    else
                    {
                        // The first entry whose targetName equals the hit object's name wins; with
                        // no match, control falls through to the return code after the loop.
                        foreach (var callbackData in callbackDataList)
                        {
                            if (hit.collider.gameObject.name == callbackData.targetName)
                            {
                                // A successful drop consumes a use and frees a bag-node count
                                // before any event fires, so handlers already see the new counts.
                                currUiNodeNum--;
                                useCount--;
                                if (useCount <= 0)
                                {
                                    Hide();
                                }
                                // Effects run in this order: triggerEvent, then either every clip
                                // queued with its start and end events and played, or finishEvent
                                // at once, then the game result.
                                callbackData.triggerEvent?.Invoke(hit, this);
                                SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
                                isDrag = false;
                                var list = callbackData.animationClipName;
                                if (list.Count > 0)
                                {
                                    foreach (var name in list)
                                    {
                                        Print.Log(list);
                                        SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(name, () =>
                                        {
                                            callbackData.playAnimationEndEvent.Invoke(name,hit,this);
                                        },()=>
                                        {
                                            callbackData.playAnimationStartEvent.Invoke(name, hit, this);

                                        }));
                                    }
                                    SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                                }
                                else
                                {
                                    callbackData.finishEvent?.Invoke(hit, this);
                                }
                                // When clips were queued, the result waits for GameAnimationMgr's
                                // finish event; RemoveAllListeners drops earlier runtime listeners
                                // so only this entry's result is reported. Without clips, the
                                // result is reported at once.
                                if (callbackData.gameResult != GameResult.None)
                                {
                                    if (list.Count > 0) //如果动画播放完之后开始
                                    {
                                        SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.RemoveAllListeners();
                                        SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.AddListener((string value) => {

                                            StaticConstVariable.baseLevelMgr.GameResultAction(callbackData.gameResult);
                                        });
                                    }
                                    else
                                    {
                                        //结果
                                        StaticConstVariable.baseLevelMgr.GameResultAction(callbackData.gameResult);
                                    }
                                }
                                
                                // ToInitPos returns early at 0 uses, so a used-up item, already
                                // hidden, is snapped straight to initPosition instead.
                                if (useCount >= 1)
                                {
                                    ToInitPos();
                                }
                                else
                                {
                                    transform.position = initPosition;
                                }
                                return;
                            }
                        }
                        // The hit object matches no entry, so the same return rule as above
                        // applies.
                        if (useCount >= 1)
                        {
                            ToInitPos();
                            isDrag = false;
                        }
                        else
                        {
                            transform.position = initPosition;
                        }
                    }
                }
                break;
            //点击
            case EquiptType.Click:
                //UI优先 大家要养成先检测ui的习惯
                if (UIRoot.CheckGuiRaycastObjects())
                {
                    return;
                }
                if (Input.GetMouseButtonDown(0))
                {
                    RaycastHit2D hit = RayCastThis();
                    if (RayCastIsThis(hit))
                    {
                        // Click mode spends a use in place and runs currCallbackData with the same
                        // event order and result deferral as a successful drop.
                        useCount--;
                        
                        if (useCount <= 0)
                        {
                            Hide();
                        }
                        currCallbackData.triggerEvent?.Invoke(hit, this);

                        if (currCallbackData.animationClipName.Count > 0)
                        {
                            foreach(var name in  currCallbackData.animationClipName)
                            {
                                Print.Log(currCallbackData.animationClipName);
                                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(name, () =>
                                {
                                    currCallbackData.playAnimationEndEvent.Invoke(name, hit, this);
                                }, () =>
                                {
                                    currCallbackData.playAnimationStartEvent.Invoke(name, hit, this);

                                }));
                            }
                            SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                        }
                        else
                        {
                            currCallbackData.finishEvent?.Invoke(hit,this);
                        }
                        if (currCallbackData.gameResult != GameResult.None)
                        {
                            if (currCallbackData.animationClipName.Count > 0)
                            {
                                SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.RemoveAllListeners();
                                SingletonMono<GameAnimationMgr>.Instance.animationFinishEvent.AddListener((string value) => {

                                    StaticConstVariable.baseLevelMgr.GameResultAction(currCallbackData.gameResult);
                                });
                            }
                            else
                            {
                                //结果
                                StaticConstVariable.baseLevelMgr.GameResultAction(currCallbackData.gameResult);
                            }
                        }

                    }
                }
                break;
            default:
                break;
        }

    }


   

    RaycastHit2D RayCastThis()
    {
        // Casts from the pointer's world point along +z, which finds the 2D collider under the
        // pointer.
        return Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
    }
    public bool RayCastIsThis(RaycastHit2D hit)
    {
        // An empty hit converts to false, so a miss never matches, even when mCollider is null.
        if (!hit)
            return false;
        return hit.collider == mCollider;
    }
    public void ToInitPos()
    {
        // Exactly 0 uses leaves the position alone; callers move used-up items themselves.
        if (useCount == 0)
            return;
        isDrag = false;
        // The collider, animator and sorting order are restored only when the 0.2-second return
        // tween ends, so the item cannot be grabbed while it is moving back.
        transform.DOMove(initPosition, 0.2f).onComplete = () =>
        {
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            mCollider.enabled = true;
            if (spriteRenderer != null)
                spriteRenderer.sortingOrder = initSort;
        };
    }

    #region UI按钮点击事件


    public void ButtonClick()
    {

    }



    #endregion
}
