/*
 * Handles one card's visuals: its face and back sprites, its sorting order, and DOTween moves
 * along fixed paths chosen per seat. setPlayer must be called first, because every show*Anim
 * method picks its path from player.idx. The draw and match animations always end face up: if the
 * card was backed, FlopAnim reveals it and the callback is held back so the flip can play. isBack
 * mirrors whether the back sprite is shown, and Back, Flop and FlopAnim keep the two in step.
 */
using Helper;
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;

public class W8Card : MonoBehaviour
{
    public int val;
    public SpriteRenderer sp;
    public SpriteRenderer spb;
    public W8Player player;
    private Animation anim;
    public bool isBack = false;
    private void Awake()
    {
        // The child order is fixed: child 2 is taken as the face sprite and child 1 as the back
        // sprite, so reordering the prefab's children swaps or breaks them.
        sp = transform.GetChild(2).GetComponent<SpriteRenderer>();
        spb = transform.GetChild(1).GetComponent<SpriteRenderer>();
        anim = transform.GetComponent<Animation>();
    }
    public void setPlayer(W8Player player)
    {
        this.player = player;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void SetSortingOrder(int order)
    {
        // The back sprite is drawn one step above the face, so while it is active it covers the
        // face at whatever order is given.
        sp.sortingOrder = order;
        spb.sortingOrder = order + 1;
    }
    public void showGetCardAnim(UnityAction callback)
    {
        // Seat 0 goes straight to the shared draw point, while seats 1 and 2 take three-point
        // Catmull-Rom arcs mirrored in x that end at the same point.
        Vector3[] v3List;
        if (player.idx == 0)
        {
            v3List = new Vector3[] { new Vector3(-0.85f, -0.1015558f, 0) };
        }
        else if (player.idx == 1)
        {
            v3List = new Vector3[] { new Vector3(-4.108983f, 3.400847f, 0), new Vector3(-2.184809f, 3.892777f, 0), new Vector3(-0.85f, -0.1015558f, 0) };
        }
        else
        {
            v3List = new Vector3[] { new Vector3(4.108983f, 3.400847f, 0), new Vector3(2.184809f, 3.892777f, 0), new Vector3(-0.85f, -0.1015558f, 0) };
        }
        // Rotation and scale return to identity over the same one second, in parallel with the
        // path tween.
        transform.DORotate(Vector3.zero, 1);
        transform.DOScale(Vector3.one, 1);
        transform.DOPath(v3List, 1, PathType.CatmullRom, PathMode.Ignore, 10, null).SetOptions(false, AxisConstraint.None, AxisConstraint.None).onComplete = delegate ()
        {
            // A backed card is flipped on arrival, and the callback is scheduled 1200 later so the
            // flip animation can play before the caller moves on.
            if (isBack)
            {
                FlopAnim();
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
                {
                    callback();
                }, 1200);
            }
            else
            {
                callback();
            }
        };
    }
    /// <summary>
    /// Sends an unmatched drawn card along a two-point path toward the drawing seat's side; unlike
    /// the other two moves, it leaves rotation and scale unchanged.
    /// </summary>
    public void showNotMathAnim(UnityAction callback)
    {
        Vector3[] v3List;
        if (player.idx == 0)
        {
            v3List = new Vector3[] { new Vector3(1.842824f, -0.01158845f, 0), new Vector3(3.283431f, 0.4785793f, 0) };
        }
        else if (player.idx == 1)
        {
            v3List = new Vector3[] { new Vector3(1.921842f, -2.689131f, 0), new Vector3(2.856797f, -4.896638f, 0) };
        }
        else
        {
            v3List = new Vector3[] { new Vector3(-1.842824f, -0.01158845f, 0), new Vector3(-3.283431f, 0.4785793f, 0) };
        }
        // Order 1000 keeps the moving card above the cards in the hands.
        SetSortingOrder(1000);
        transform.DOPath(v3List, 1, PathType.CatmullRom, PathMode.Ignore, 10, null).SetOptions(false, AxisConstraint.None, AxisConstraint.None).onComplete = delegate ()
        {
            callback();
        };
    }
    /// <summary>
    /// Moves the hand card that pairs with the drawn card to a point just right of the draw point
    /// (x 0.787802 against -0.85), so the two sit side by side, then handles a backed card the same
    /// way showGetCardAnim does.
    /// </summary>
    public void showMatchAnim(UnityAction callback)
    {
        Vector3[] v3List;
        if (player.idx == 0)
        {
            v3List = new Vector3[] { new Vector3(0.787802f, -0.07740432f, 0) };
        }
        else if (player.idx == 1)
        {
            v3List = new Vector3[] { new Vector3(-4.108983f, 3.400847f, 0), new Vector3(-2.184809f, 3.892777f, 0), new Vector3(0.787802f, -0.1015558f, 0) };
        }
        else
        {
            v3List = new Vector3[] { new Vector3(4.108983f, 3.400847f, 0), new Vector3(2.184809f, 3.892777f, 0), new Vector3(0.787802f, -0.1015558f, 0) };
        }
        // One above the order showNotMathAnim uses.
        SetSortingOrder(1001);
        transform.DORotate(Vector3.zero, 1);
        transform.DOScale(Vector3.one, 1);
        transform.DOPath(v3List, 1, PathType.CatmullRom, PathMode.Ignore, 10, null).SetOptions(false, AxisConstraint.None, AxisConstraint.None).onComplete = delegate ()
        {
            if (isBack)
            {
                FlopAnim();
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate ()
                {
                    callback();
                }, 1200);
            }
            else
            {
                callback();
            }
        };
    }

    /// <summary>
    /// isBack is set together with the back sprite's state here and in Flop and FlopAnim; the
    /// show*Anim methods read isBack to decide whether to flip.
    /// </summary>
    public void Back()
    {
        isBack = true;
        spb.gameObject.SetActive(true);
    }

    public void Flop()
    {
        isBack = false;
        spb.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same as Flop, but also plays the "flop" clip on the card's Animation component.
    /// </summary>
    public void FlopAnim()
    {
        isBack = false;
        spb.gameObject.SetActive(false);
        anim.Play("flop");
    }

    /// <summary>
    /// Runs without a completion callback: over half a second it tilts 40 degrees about x with a
    /// random z in [-50, 50], halves the x and y scale and moves to pos.
    /// </summary>
    public void showToDeskAnim(Vector3 pos, int order)
    {
        SetSortingOrder(order);
        transform.DORotate(new Vector3(40, 0, Random.Range(-50f, 50f)), 0.5f);
        transform.DOScale(new Vector3(0.5f, 0.5f, 1), 0.5f);
        transform.DOMove(pos, 0.5f);
    }

    public void SetParent(GameObject parent)
    {
        transform.SetParent(parent.transform);
    }

    public Vector3 getArrowPos()
    {
        // Needs a descendant named "arrow"; W8Game moves its selection arrow to this position.
        return TransformHelper.FindChildByName(transform, "arrow").position;
    }
    public void SetScale(float scale)
    {
        // Keeps the current z scale.
        transform.localScale = new Vector3(scale, scale, transform.localScale.z);
    }
    public void SetAngle(float angle)
    {
        // Keeps the current x and y angles.
        transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, angle);

    }
}
