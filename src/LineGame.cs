/*
 * Runs a connect-the-pairs puzzle with the mouse. A press on a LineNode starts a stroke in that
 * node's material, and while the button is held, pointer points are drawn and sampled into
 * touchPosList. Reaching a different node with the same idx checks the path against "line"
 * colliders; success leaves a collider line, locks both nodes and counts toward WinNum. A wrong
 * node, a crossing or a release elsewhere cancels the stroke through errEnd.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class LineGame : MonoBehaviour
{
    [SerializeField]
    private LineRenderer drawingLine;
    [SerializeField]
    private float minTouchDistance = 0.01f;

    [SerializeField]
    private GameObject colliderLinePrefab;

    /// <summary>
    /// Holds the sampled stroke points: it starts with the pressed node's centre, gains points as
    /// the pointer moves and ends with the target node's centre. It feeds both the crossing check
    /// and the collider.
    /// </summary>
    List<Vector3> touchPosList = new List<Vector3>();

    private Camera mainCamera;

    public int WinNum = 0;//需要完成的根数
    private int CompleteNum = 0;//已经完成的根数

    private LineNode currLineNode;

    private bool GameOver = false;

    public Transform right;
    public Transform wrong;

    void Start()
    {
        mainCamera = Camera.main;

        drawingLine.enabled = false;
        drawingLine.positionCount = 0;
    }
    /// <summary>
    /// Set when the pointer passes over a node that cannot finish the stroke, such as the start
    /// node on the first drag frame. It is cleared only by a later hit or a release, and releasing
    /// with it set cancels the stroke.
    /// </summary>
    private bool hitSelf=false;

    private Vector3 tmpTouchPos;
    private bool tmpIsMouseDown = false;
    private Vector3 lastPos;

    private Vector3 tmpStartPoint;
    private Vector3 tmpEndPoint;
    private void Update()
    {
        if (GameOver)
        {
            return;
        }

        if (!tmpIsMouseDown && Input.GetMouseButtonDown(0))//鼠标第一次点击，判断是否点击到了绘制节点
        {//当前鼠标按下
            tmpTouchPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);

            RaycastHit2D hit2D = Physics2D.Raycast(tmpTouchPos, Vector3.forward);
            if (hit2D.collider == null)
            {
                return;
            }

            currLineNode = hit2D.collider.GetComponent<LineNode>();
            if (currLineNode == null)
            {//如果没有点击到绘制节点，此步骤完结
                return;
            }

            tmpIsMouseDown = true;

            hitSelf = false;
            drawingLine.material = currLineNode.colorMaterial;//绘制节点对象脚本中包含有绘制线的颜色材料
            // 得到相机得到的点的Z坐标，不用知道点的Z坐标是多少，  因为会归属于z坐标，相机所在的
            tmpTouchPos.z = 0;

            touchPosList.Clear(); //开始绘制时，将数据列表清空
            // The stroke starts from the node's centre rather than from the click point, so the
            // line joins the node exactly.
            OnPressScreen(currLineNode.transform.position);//开始绘制位置点为点击位置
            return;
        }

        if (Input.GetMouseButton(0) && tmpIsMouseDown)
        {//摁下不松开
            RaycastHit2D hit2D = Physics2D.Raycast(tmpTouchPos, Vector3.forward);
            if (hit2D.collider != null)
            {
                hitSelf = false;
                // The raycast above uses tmpTouchPos from the previous frame. The flag is cleared
                // before the checks so that every early return ends the stroke; only reaching the
                // bottom of this branch turns drawing back on.
                tmpIsMouseDown = false;
                if (hit2D.collider.tag.Equals("line"))
                {
                    errEnd();
                    return;
                }
                LineNode node = hit2D.collider.GetComponent<LineNode>();
                if (node == null)
                {
                    errEnd();
                    return;
                }
                // Nodes with the same idx form a pair. The stroke completes only when the two
                // nodes differ and at least one can still draw; otherwise the pointer is treated
                // as resting on a node and drawing continues.
                if (currLineNode.idx == node.idx)
                {
                    if (currLineNode.canDraw || node.canDraw)
                    {
                        if(currLineNode!=node)
                        {
                            // On failure checkIsSuccess has already called errEnd, so returning
                            // here leaves the stroke reset.
                            if (!checkIsSuccess())
                            {//如果没有连接成功,重新点击连接
                                return;
                            }
                            currLineNode.canDraw = false;
                            node.canDraw = false;
                            CompleteNum++;
                            
                            OnReleaseScreen(node.transform.position);//绘制到第二次点击
                            currLineNode.showCompleteEff();
                            node.showCompleteEff();
                            checkWin();
                            return;
                        }                        
                    }
                    //重复触摸节点
                    hitSelf = true;
                }
                else
                {//点击其他节点
                    errEnd();
                    return;
                }
            }
            tmpIsMouseDown = true;

            // 将点击的点的位置转成世界坐标
            tmpTouchPos = mainCamera.ScreenToWorldPoint(Input.mousePosition);
            tmpTouchPos.z = 0;

            OnTouchScreen(tmpTouchPos);
            return;
        }

        if (Input.GetMouseButtonUp(0) && tmpIsMouseDown)
        {
            tmpIsMouseDown = false;
            // Tests what lies under the last drag point: a release over nothing, or after hitSelf
            // was set, cancels the stroke.
            RaycastHit2D hit2D = Physics2D.Raycast(tmpTouchPos, Vector3.forward);
            if (hit2D.collider==null||hitSelf)
            {
                hitSelf = false;
                errEnd();
            }
        }
    }

    /// <summary>
    /// 检查是否连接的对不对
    /// </summary>
    /// <returns></returns>
    public bool checkIsSuccess()
    {
        // Casts a ray along each consecutive pair of samples, limited to that segment's length; a
        // hit on a "line" collider means the new stroke crosses a finished one. The marker then
        // moves to the hit point, overriding the position that errEnd gave it.
        for (int j = 0; j < touchPosList.Count - 1; j++)
        {
            RaycastHit2D hit = Physics2D.Raycast(touchPosList[j], touchPosList[j + 1] - touchPosList[j], (touchPosList[j + 1] - touchPosList[j]).magnitude);
            if (hit && hit.collider.tag.Equals("line"))
            {
                errEnd();
                showWrong(hit.point);
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Empties touchPosList and the renderer, so stale samples never reach a later check or
    /// collider.
    /// </summary>
    public void errEnd()
    {
        tmpIsMouseDown = false;
        touchPosList.Clear();
        drawingLine.positionCount = 0;
        drawingLine.enabled = false;
        showWrong(tmpTouchPos);
    }

    /// <summary>
    /// 按下事件
    /// </summary>
    /// <param name="pressPos"></param>
    public void OnPressScreen(Vector3 pressPos)
    {
        lastPos = pressPos;
        drawingLine.enabled = true;//画笔启用
        drawingLine.positionCount = 0;//drawLine绘制的点数量为0 画出的线没有点
    }


    /// <summary>
    /// 移动事件
    /// </summary>
    /// <param name="touchPos"></param>
    /// <param name="isForce"></param>
    public void OnTouchScreen(Vector3 touchPos, bool isForce = false)
    {

        // Every call adds a rendered point, but touchPosList stores the previous point only once
        // the pointer has moved more than minTouchDistance. Example: with lastPos (0,0), a touch
        // at (0.005,0) is only drawn; a touch at (0.02,0) stores (0,0) and makes (0.02,0) the new
        // lastPos.
        tmpStartPoint = lastPos;
        tmpEndPoint = touchPos;
        drawingLine.positionCount += 1;//线上点的数量+1
        drawingLine.SetPosition(drawingLine.positionCount - 1, touchPos);//设置点的位置为触摸的位置
        if (Vector3.Distance(tmpStartPoint, tmpEndPoint) > minTouchDistance || isForce)
        {//当触摸的距离大于预设的距离   绘制的时候两个点之间如果大于预设距离，那么画出来的线就会有折断的情况
            touchPosList.Add(lastPos);//将触摸的点存入到touchPosList里面来
            lastPos = touchPos;
        }
    }

    /// <summary>
    /// 释放事件
    /// </summary>
    /// <param name="releasePos"></param>
    public void OnReleaseScreen(Vector3 releasePos)
    {
        drawingLine.positionCount = 0;//将绘制线的点数清空
        drawingLine.enabled = false;//将画笔禁用
        touchPosList.Add(releasePos);//点过的连接点加进列表里面
        // A collider needs at least four points, for example the start centre, two samples and the
        // end centre. Shorter strokes leave no collider, so later strokes may cross them.
        if (touchPosList.Count > 3)
        {//列表里面的点大于3时产生collider，没有产生collider就可以正常连接，产生collider就会判定碰撞，所以报错，一根棍子被碰撞了无法解开
            CreateColliderLine(touchPosList);//创建碰撞线，点数大于3表示第一个点和最后一个点直接有把UI元素包含起来，图形闭合，可以处理碰撞
        }
    }

    /// <summary>
    /// 画线的碰撞框
    /// </summary>
    /// <param name="pointList"></param>
    private void CreateColliderLine(List<Vector3> pointList)
    {
        // Builds a visible copy of the stroke with the same material and widths, plus a polygon
        // collider that later crossing checks and drag rays can hit.
        GameObject tmpColliderObj = Instantiate(colliderLinePrefab, transform);
        tmpColliderObj.SetActive(true);
        LineRenderer tmpColliderLine = tmpColliderObj.GetComponent<LineRenderer>();
        PolygonCollider2D tmpPolygonCollider2D = tmpColliderObj.GetComponent<PolygonCollider2D>();
        tmpColliderLine.positionCount = pointList.Count;
        tmpColliderLine.SetPositions(pointList.ToArray());
        tmpColliderLine.material = drawingLine.material;
        tmpColliderLine.startWidth = drawingLine.startWidth;
        tmpColliderLine.endWidth = drawingLine.endWidth;

        List<Vector2> pathList = GetColliderPath(pointList);
        tmpPolygonCollider2D.SetPath(0, pathList.ToArray());//只有一条路
    }
    float colliderWidth;
    List<Vector2> pointList2 = new List<Vector2>();
    /// <summary>
    /// Outlines the polyline as one closed polygon of width startWidth. For each segment,
    /// Cross(prev - cur, forward) gives the normal, and the segment's start is offset half the
    /// width each way, with lower points prepended and upper points appended; the last point reuses
    /// the last normal. Example: (0,0) to (1,0) at width 0.2 gives normal (0,1) and the path
    /// (1,-0.1), (0,-0.1), (0,0.1), (1,0.1).
    /// </summary>
    private List<Vector2> GetColliderPath(List<Vector3> pointList3)
    {
        colliderWidth = drawingLine.startWidth;
        // Copying into Vector2 drops z. The list is a reused field, so it is cleared first.
        pointList2.Clear();
        for (int i = 0; i < pointList3.Count; i++)
        {
            pointList2.Add(pointList3[i]);
        }
        List<Vector2> pathList = new List<Vector2>();
        Vector2 tmpDir;
        for (int i = 1; i < pointList2.Count; i++)
        {
            Vector3 tmpV3 = Vector3.Cross(pointList2[i - 1] - pointList2[i], Vector3.forward);
            tmpDir = tmpV3.normalized;
            Vector2 tmpPosUp = pointList2[i - 1] + 0.5f * colliderWidth * tmpDir;
            Vector2 tmpPosDown = pointList2[i - 1] - 0.5f * colliderWidth * tmpDir;
            pathList.Insert(0, tmpPosDown);
            pathList.Add(tmpPosUp);

            if (i == pointList2.Count - 1)
            {
                tmpPosUp = pointList2[i] + 0.5f * colliderWidth * tmpDir;
                tmpPosDown = pointList2[i] - 0.5f * colliderWidth * tmpDir;
                pathList.Insert(0, tmpPosDown);
                pathList.Add(tmpPosUp);
            }
        }
        return pathList;
    }

    /// <summary>
    /// Pops the marker to scale (1,1,1) over 0.5 s, then shrinks x and y to 0 over 0.25 s while
    /// keeping z at 1, which hides it again.
    /// </summary>
    private void showWrong(Vector3 pos)
    {
        wrong.position = pos;
        wrong.transform.DOScale((Vector3.right + Vector3.up) * 1 + Vector3.forward, 0.5f).onComplete = () =>
         {
             wrong.transform.DOScale(Vector3.forward, 0.25f);
         };

    }   

    /// <summary>
    /// The &gt;= test means a WinNum of 0 wins on the first completed pair. GameOver then stops
    /// Update from taking input.
    /// </summary>
    private void checkWin()
    { 
        if(CompleteNum>= WinNum)
        {
            GameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0); 
        }
    }


}
