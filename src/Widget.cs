/*
 * Pins an object to an edge or to the centre of an orthographic camera's view, using offset as the
 * distance from that edge. Start reads the camera's orthographic size to get topY, and derives
 * leftX by dividing that size by a fixed constant. updatePos places the object from offset, and
 * updateOffset does the reverse, working offset out from the current local position. In each axis,
 * the first true flag in the order top, bottom, vertical and left, right, horizontal wins.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
[ExecuteInEditMode]
public class Widget : MonoBehaviour
{
    [SerializeField]
    public Camera mCamera;
    [HideInInspector]
    [SerializeField]
    public bool top = true;
    [HideInInspector]
    [SerializeField]
    public bool bottom = false;
    [HideInInspector]
    [SerializeField]
    public bool left = true;
    [HideInInspector]
    [SerializeField]
    public bool right = false;
    [HideInInspector]
    [SerializeField]
    public bool vertical = false;
    [HideInInspector]
    [SerializeField]
    public bool horizontal = false;
    [HideInInspector]
    [SerializeField]
    public Vector2 offset;
    private float initSize;

    private Vector3 _tempPos;
    private float topY;
    private float leftX;

    private bool isInit = false;


    public void init(bool force = false)
    {
    }

	// Use this for initialization
	void Start ()
    {
		if(mCamera == null)
        {
            mCamera = Camera.main;
        }
        // For example, an orthographic size of 5 gives a topY of 5; leftX is minus 5 divided by
        // the constant.
        initSize = mCamera.orthographicSize;
        float halfWidth = initSize / 1.7777778f;
        topY = mCamera.orthographicSize;
        leftX = -halfWidth;
        Debug.Log("StartInit" + topY);
        updatePos();
	}

    public void updatePos()
    {       
        // If none of the vertical flags is set, _tempPos.y keeps its last value, which starts at
        // zero.
        if (top)
        {
            _tempPos.y = topY - offset.y;
        }
        else if (bottom)
        {
            // For bottom, offset.y is measured upward from the lower edge.
            _tempPos.y = -topY + offset.y;
        }
        else if (vertical)
        {
            _tempPos.y = offset.y;
        }

        if (left)
        {
            _tempPos.x = leftX - offset.x;
        }
        else if (right)
        {
            // For right, offset.x is measured inward from the right edge at -leftX.
            _tempPos.x = -leftX + offset.x;
        }
        else if (horizontal)
        {
            _tempPos.x = offset.x;
        }
        _tempPos.z = transform.localPosition.z;
        transform.localPosition = _tempPos;
    }

    /// <summary>
    /// This inverts updatePos flag by flag, so calling updatePos straight after it leaves the
    /// position unchanged. It depends on topY and leftX having been set in Start.
    /// </summary>
    public void updateOffset()
    {
        var localPos = transform.localPosition;
        if (top)
        {
            offset.y = topY - localPos.y;
        }
        else if (bottom)
        {
            offset.y =topY + localPos.y;
        }
        else if (vertical)
        {
            offset.y = localPos.y;
        }

        if (left)
        {
            offset.x = leftX - localPos.x;
        }
        else if (right)
        {
            offset.x = leftX + localPos.x;
        }
        else if (horizontal)
        {
            offset.x = localPos.x;
        }
    }
}
