/*
 * Rescales an orthographic camera on Awake so that the width it shows on any screen equals what
 * its authored size shows on a 9:16 portrait screen. It optionally moves a marker to the top edge.
 */
using UnityEngine;
public class SceneMatch : MonoBehaviour
{
    private Camera mCamera;
    public Transform topTran;
    private float initSize;

    void Awake()
    {
        mCamera = GetComponent<Camera>();
        initSize = mCamera.orthographicSize;
        // 1.7777778 is 16/9, so size = initSize × 9/16 × h/w, and the visible half-width, size ×
        // w/h, stays initSize × 9/16. For example, initSize 5 on a 1080×2340 screen gives about
        // 6.09.
        float resultSize = initSize / 1.7777778f;
        mCamera.orthographicSize = resultSize * (Screen.height / (float)Screen.width);
        if (topTran != null)
        {
            // orthographicSize is half the view height, so this puts topTran at the top edge when
            // its parent sits at the camera's centre.
            topTran.localPosition = new Vector3(0, mCamera.orthographicSize, 0);
        }
    }
}
