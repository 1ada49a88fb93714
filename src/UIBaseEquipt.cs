/*
 * Acts as the inventory icon for a BaseEquipt and can be dragged onto the 2D scene. Init copies
 * the sprite, forwards clicks that were not drags, and later stores the icon's resting position.
 * On drop, the parent is restored and the world under the mouse is raycast. A hit on a target name
 * may play the equipment and hide the slot, then the icon always tweens back to initPosition.
 * Drags do nothing during GameOver or GamePlayingAnim.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIBaseEquipt : MonoBehaviour, IBeginDragHandler, IEventSystemHandler, IDragHandler, IEndDragHandler
{
    [SerializeField]
    private BaseEquipt equipt;
    private Image image;

    public Vector3 initPosition;
    public Vector3 endPosition;
    private Vector2 size;
    private Transform parent;

    private bool isDrag;

    private RectTransform rectTransform;

    public void Init(BaseEquipt equipt)
    {
        this.equipt = equipt;

        // This size is restored after each return tween, because SetNativeSize resizes the icon
        // while it is dragged.
        size = new Vector2(134, 134);

        image = GetComponent<Image>();

        image.sprite = equipt.sprite;

        parent = transform.parent;

        GetComponent<Button>().onClick.AddListener(() =>
        {
            if (!isDrag)
            {
                equipt.ButtonClick();
            }
        });

        // The position is read after the time manager's 100-unit delay rather than at once, and it
        // is overwritten at each drag start.
        ModuleManager.Instance.timeManager.AddSchedule(() =>
        {
            initPosition = transform.position;
        }, 100);
    }

    // Start is called before the first frame update
    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }

        // Paired with OpenAnimator in OnEndDrag, so the game animator stays closed for the whole
        // drag.
        SingletonMono<GameAnimationMgr>.Instance.CloseAnimator();
        initPosition = transform.position;
        // Reparenting to the slot's grandparent lifts the icon out of its slot; SetParent keeps
        // the world position by default, so the icon does not jump.
        transform.SetParent(transform.parent.parent.parent);
        image.SetNativeSize();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }

        // Marks the gesture as a drag so that the click listener skips equipt.ButtonClick;
        // OnEndDrag resets the flag.
        isDrag = true;
        RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, eventData.position, eventData.enterEventCamera, out Vector3 pos);
        rectTransform.position = pos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
        {
            return;
        }
        SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);

        transform.SetParent(parent, true);

        if (hit.collider == null)
        {
            GotoInitPosition();
        }
        else
        {
            // Matches the hit object's name, not its Unity tag, and stops at the first match.
            foreach (string name in equipt.targetTags)
            {
                if (hit.collider.gameObject.name == name)
                {
                    endPosition = transform.position;
                    if (equipt.isCanUse)
                    {
                        equipt.PlayAnimation(hit);
                    }
                    Hide();

                    break;
                }
            }

            GotoInitPosition();
        }
        isDrag = false;
    }

    /// <summary>
    /// 将道具移动到初始位置
    /// </summary>
    public void GotoInitPosition()
    {
        transform.DOMove(initPosition, 0.2f).onComplete = () =>
         {
             rectTransform.sizeDelta = size;
         };
    }

    /// <summary>
    /// 移动到指定位置
    /// </summary>
    /// <param name="endPos"></param>
    /// <param name="action"></param>
    public void GotoEndPosition(Vector3 endPos, UnityAction action = null)
    {
        // The icon uses its native sprite size during the 0.2 s move, and the action runs once the
        // tween completes.
        image.SetNativeSize();
        transform.DOMove(endPos, 0.2f).onComplete = () =>
         {
             action?.Invoke();
         };
    }

    public void Hide()
    {
        // Only items with isHideUI set and no animation clip names lose their slot: the slot
        // object is destroyed and the equipment's bag references are cleared.
        if (equipt.isHideUI && equipt.animationClipName.Count <= 0)
        {
            transform.parent.gameObject.SetActive(false);
            Destroy(transform.parent.gameObject);
            equipt.isInBag = false;
            equipt.uIBaseEquipt = null;
        }
    }

    public void Show()
    {
        transform.parent.gameObject.SetActive(true);
    }

    public void SetSprite(Sprite sprite)
    {
        image.sprite = sprite;
    }
}
