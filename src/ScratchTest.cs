using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Scratch-off cover. While the mouse button is held over it, the cell of a grid x grid raster under
/// the pointer is wiped; once the wiped share reaches finishPercent, eraserEndEvent runs once.
/// The area is the BoxCollider2D in world space, or else the RectTransform rect (pivot at the
/// centre) in screen space.
/// </summary>
public class ScratchTest : MonoBehaviour
{
    public UnityAction eraserEndEvent;
    public float finishPercent = 0.8f;
    public int grid = 10;

    bool[] wiped;
    int wipedCount;
    bool finished;

    void Update()
    {
        if (finished || !Input.GetMouseButton(0))
            return;

        Vector2 point;
        Vector2 center;
        Vector2 size;
        var box = GetComponent<BoxCollider2D>();
        if (box != null)
        {
            point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            center = (Vector2)transform.position + new Vector2(box.offset.x * transform.lossyScale.x, box.offset.y * transform.lossyScale.y);
            size = new Vector2(box.size.x * transform.lossyScale.x, box.size.y * transform.lossyScale.y);
        }
        else if (transform is RectTransform rect)
        {
            point = Input.mousePosition;
            center = transform.position;
            size = new Vector2(rect.sizeDelta.x * transform.lossyScale.x, rect.sizeDelta.y * transform.lossyScale.y);
        }
        else
        {
            return;
        }

        float u = (point.x - center.x) / size.x + 0.5f;
        float v = (point.y - center.y) / size.y + 0.5f;
        if (size.x <= 0 || size.y <= 0 || u < 0 || u > 1 || v < 0 || v > 1)
            return;

        if (wiped == null)
        {
            wiped = new bool[grid * grid];
        }
        int x = Mathf.Min((int)(u * grid), grid - 1);
        int y = Mathf.Min((int)(v * grid), grid - 1);
        if (wiped[y * grid + x])
            return;
        wiped[y * grid + x] = true;
        wipedCount++;

        if (wipedCount >= finishPercent * grid * grid)
        {
            finished = true;
            eraserEndEvent?.Invoke();
        }
    }
}
