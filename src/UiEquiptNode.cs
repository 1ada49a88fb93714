/*
 * Represents one bag item in the equipment window, tied to an EquiptNode. A click fires the item's
 * current click event. Dragging lifts the node out of its grid slot to follow the pointer;
 * dropping it raycasts into the world to find a CallbackData whose targetName matches the hit
 * object, then runs the same event order as a world drop. Each successful drop spends one of this
 * node's own uses; at zero the slot is destroyed and the EquiptNode's node count drops, so another
 * node can be added.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UiEquiptNode : MonoBehaviour,IBeginDragHandler, IDragHandler,IEndDragHandler
{
    EquiptNode equipt;
    /// <summary>
    /// Slot size restored after a drag, because dragging switches the image to its sprite's native
    /// size.
    /// </summary>
    Vector2 size;  //ui的固定大小
    bool isDrag;
    Image image;
    RectTransform rectTransform;
    /// <summary>
    /// Index of the slot (the parent) among its siblings, saved so the node returns to the same
    /// grid position.
    /// </summary>
    int siblingIndex;
    /// <summary>
    /// Grid on the slot's parent. It is disabled while dragging so the layout does not pull the
    /// node back.
    /// </summary>
    GridLayoutGroup group;
    /// <summary>
    /// Uses left for this node alone, separate from EquiptNode.useCount.
    /// </summary>
    public int useCount;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="equipt"></param>
    public void Init(EquiptNode equipt)
    {
        this.equipt = equipt;
        size = new Vector2(134, 134);
        image = GetComponent<Image>();
        image.sprite = equipt.sprite;
        useCount = equipt.uiNodeUseCount;
        // The listener reads equipt.currCallbackData at click time, and is skipped while a drag is
        // in progress.
        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!isDrag)
            {
                equipt.currCallbackData.onclikEvent?.Invoke(this, equipt);
            }
        });
        group=transform.parent.parent.GetComponent<GridLayoutGroup>();
    }

    private void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    //开始拖拽时调用

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (isDrag)
        {
            return;
        }

        // OnEndDrag returns at once here because isDrag is still false, so the drag never starts.
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            OnEndDrag(eventData);
            return;
        }
        

        SingletonMono<GameAnimationMgr>.Instance.CloseAnimator();
       image.SetNativeSize();
        group.enabled = false;
        siblingIndex=transform.parent.GetSiblingIndex();
        isDrag = true;
    }

    //正在拖拽时调用
    public void OnDrag(PointerEventData eventData)
    {
        if (!isDrag)
        {
            return;
        }
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            OnEndDrag(eventData);
            return;
        }


        // Moving the slot last draws it above the other slots.
        transform.parent.SetAsLastSibling();
        isDrag = true;
        Vector3 worldPos;
        //将鼠标的屏幕坐标转换为世界坐标
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position,
         eventData.enterEventCamera, out worldPos);
        rectTransform.position = worldPos;

    }
    //停止拖拽时调用
    public void OnEndDrag(PointerEventData eventData)
    {
        if (!isDrag)
        {
            return;
        }
        // A drag that ends during game over or animation playback goes back to the slot.
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            GotoInitPosition();
            isDrag = false;
            return;
        }

      
        if (equipt.isCanUse == false)
        {
            GotoInitPosition();
            isDrag = false;
            return;
        }



        SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

        if (hit.collider == null)
        {
            GotoInitPosition();
        }
        else
        {
            // Only the first matching entry runs: triggerEvent, then queued clips or finishEvent,
            // then the result, which waits for GameAnimationMgr's finish event when clips were
            // queued.
            foreach (var callbackData in equipt.callbackDataList)
            {
                if (hit.collider.gameObject.name == callbackData.targetName)
                {
                    callbackData.triggerEvent?.Invoke(hit, equipt);
                    //播放动画
                    if (callbackData.animationClipName.Count > 0)
                    {
                        foreach (var name in callbackData.animationClipName)
                        {
                            SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(name, () =>
                            {
                                callbackData.playAnimationEndEvent.Invoke(name, hit, equipt);
                            }, () =>
                            {
                                callbackData.playAnimationStartEvent.Invoke(name, hit, equipt);

                            }));
                        }
                        SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                    }
                    else
                    {
                        callbackData.finishEvent?.Invoke(hit,equipt);
                    }
                    if (callbackData.gameResult != GameResult.None)
                    {
                        if (callbackData.animationClipName.Count > 0)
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
                    //重置
                    useCount--;
                    // Example: with useCount 2, the first drop leaves 1 and sends the node back;
                    // the second leaves 0 and destroys the slot.
                    if (useCount < 1)
                    {
                        Hide();
                        isDrag = false;
                        return;
                    }
                    GotoInitPosition();
                    break;
                }
            }

            GotoInitPosition();
        }
        isDrag = false;
    }
    public void GotoInitPosition()
    {
        // The slot order, grid layout and fixed size are restored only after the 0.2-second tween
        // back to local zero ends.
        transform.DOLocalMove(Vector3.zero, 0.2f).onComplete=()=> {
            SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
            transform.parent.SetSiblingIndex(siblingIndex);
            group.enabled = true;

            rectTransform.sizeDelta = size;
        };
    }
    public void Hide()
    {
        // Destroy takes effect at the end of the frame, so the following lines can still use the
        // transform. Lowering currUiNodeNum lets EquiptNode.InBag create a node again.
        Destroy(transform.parent.gameObject);
        equipt.currUiNodeNum--;
        transform.parent.SetSiblingIndex(siblingIndex);
        group.enabled = true;
        equipt.uiEquiptNodes.Remove(this);
    }
    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }
}
