/*
 * Keeps one peg's pieces as a stack and animates moves between pegs. nHeight is the running sum of
 * stacked heights, which is the local y of the top of the stack, and push and pop keep it,
 * currSize and the stack in step. pickUp raises the top piece and remembers its local position,
 * and putDown returns it there. putNodeInOther either moves the piece to the other tower or falls
 * back to putDown. Every animation calls its callback at the end, and the caller relies on this to
 * unlock input.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TowerNode : MonoBehaviour
{
    public int maxSize = 4;
    public int currSize;
    /// <summary>
    /// The top of the stack is the piece that can be lifted.
    /// </summary>
    private Stack<MoveNode> nodes = new Stack<MoveNode>();
    public Transform content;

    private MoveNode pickUpNode;
    private Vector3 pickInitPos;
    public bool isWinTower = false;

    public float nHeight;
    public float topY = 5f;

    // Use this for initialization
    void Start ()
    {
        init();
    }

    void init()
    {
        MoveNode node;
        Vector3 pos = Vector3.zero;
        currSize = 0;
        nHeight = 0;
        // Children are walked from last to first, so the last child ends at the bottom. Each
        // piece's centre is placed at height/2 above the current top; for example, heights 1 then
        // 2 give centres at 0.5 and 2.
        for (int i = content.childCount - 1; i >= 0; i--)
        {
            node = content.GetChild(i).GetComponent<MoveNode>();
            pos.y = node.height / 2 + nHeight;
            node.transform.localPosition = pos;
            push(node);
        }
    }

    public int getSize()
    {
        return nodes.Count;
    }

    public bool canInNode()
    {
        return nodes.Count < maxSize;
    }

    public MoveNode pickUp(UnityEngine.Events.UnityAction callback)
    {
        if(nodes.Count < 1)
        {
            return null;
        }
        // The piece's local position is saved so putDown can lower it back to the same y.
        pickUpNode = peek();
        pickInitPos = pickUpNode.transform.localPosition;
        moveUp(pickUpNode, callback);
        return pickUpNode;
    }

    public void putNodeInOther(TowerNode other, UnityEngine.Events.UnityAction callback)
    {
        var node = peek();
        // A full target or an empty source lowers the lifted piece instead of moving it.
        if(!other.canInNode() || node == null)
        {
            putDown(callback);
            return;
        }
        var otherTop = other.getTopMoveNode();
        bool canPut = false;
        if(otherTop == null)
        {
            canPut = true;
        }
        else
        {
            // A piece may go only onto an empty tower or onto a strictly heavier piece; equal
            // weights are refused.
            if(node.weight < otherTop.weight)
            {
                canPut = true;
            }
        }
        if(canPut)
        {
            node = pop();
            // The piece is pushed onto the other tower before the target is computed, so getTopY
            // already includes it, and subtracting half its height gives its centre. For example,
            // a top of 3 plus a piece of height 1 gives a centre of 3.5.
            other.addOtherMoveNode(node);
            Debug.Log(other.getTopY() + node.height / 2);
            // The target is local to the other tower's content, since the piece was just
            // reparented there; x 0 lines it up with that tower.
            moveTo(node, 
                new Vector3(0, other.getTopY() - node.height / 2, 0), callback);
        }
        else
        {
            putDown(callback);
        }
    }

    public float getTopY()
    {
        return nHeight;
    }

    public void addOtherMoveNode(MoveNode m)
    {
        push(m);
        // SetParent keeps the world position, so the tween starts from where the lifted piece
        // hovers.
        m.gameObject.transform.SetParent(content);
    }

    public MoveNode getTopMoveNode()
    {
        return peek();
    }

    public MoveNode putDown(UnityEngine.Events.UnityAction callback)
    {
        if(pickUpNode == null)
        {
            return null;
        }
        MoveNode ret = pickUpNode;
        moveDown(pickUpNode, pickInitPos.y, callback);               
        pickUpNode = null;
        return ret;
    }

    public bool checkIsWin()
    {
        if(!isWinTower)
        {
            return false;
        }
        // Only a tower flagged as the win tower can win, and only once it holds maxSize pieces.
        return currSize >= maxSize;
    }

    private void push(MoveNode m)
    {
        nHeight += m.height;
        currSize++;
        nodes.Push(m);
    }

    private MoveNode pop()
    {
        if(nodes.Count < 1)
        {
            return null;
        }
        MoveNode m = nodes.Pop();
        nHeight -= m.height;
        currSize--;
        return m;
    }

    private MoveNode peek()
    {
        if (nodes.Count < 1)
        {
            return null;
        }
        return nodes.Peek();
    }

    void moveUp(MoveNode m, UnityEngine.Events.UnityAction callback)
    {
        // Lifts the piece to a local y of 5 over 0.3 s.
        m.transform.DOLocalMoveY(5f, 0.3f).onComplete = () =>
        {
            callback();
        };
    }

    void moveDown(MoveNode m, float y, UnityEngine.Events.UnityAction callback)
    {
        m.transform.DOLocalMoveY(y, 0.3f).onComplete = () =>
        {
            callback();
        };
    }

    void moveTo(MoveNode m, Vector3 tpos, UnityEngine.Events.UnityAction callback)
    {
        // The move is done in two steps, horizontal first and then vertical, each taking 0.15 s,
        // and the callback runs only after the drop ends.
        m.transform.DOLocalMoveX(tpos.x, 0.15f).onComplete = () =>
        {
            m.transform.DOLocalMoveY(tpos.y, 0.15f).onComplete = () =>
            {
                callback();
            };
        };
    }
}
