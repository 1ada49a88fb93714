/*
 * Lets the left mouse button drag this 2D object: a press whose raycast hits its own collider
 * starts a drag, holding keeps it under the cursor at the grabbed offset, and release ends it.
 */
using UnityEngine;

public class DragCtrl : MonoBehaviour
{
    public bool isDrag;
    float z;
    Vector3 offset;
    private Vector3 pos;
    // Use this for initialization
    void Awake()
    {
        isDrag = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))//是否是鼠标左键按下
        {
            pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (Physics2D.Raycast(pos, Vector3.forward).collider == this.GetComponent<Collider2D>())
            {
                isDrag = true;
                
                z = transform.position.z;
                // Offset from the cursor to the object's position keeps the grab point fixed, so
                // the object does not jump its center onto the cursor.
                offset = new Vector3(transform.position.x, transform.position.y, 0) - pos;
            }   
        }
        else if (Input.GetMouseButton(0))
        {
            if (isDrag)
            {
                pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                pos = pos + offset;
                // ScreenToWorldPoint returns a z unrelated to the object's depth, so the z saved
                // at grab time is put back.
                pos.z = z;
                transform.position = pos;
            }
        }
        else if (Input.GetMouseButtonUp(0))
        {
            isDrag = false;
        }
    }
}
