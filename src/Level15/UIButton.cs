/*
 * Handles the on-screen push button. A press that raycasts onto this collider dims and shrinks the
 * button, and it springs back on release. While the mouse is held, it pushes Mgr's MiddleCtrl left
 * by 2 units per second.
 */
using DG.Tweening;
using UnityEngine;

namespace Level15
{
    public class UIButton : MonoBehaviour
    {
        private SpriteRenderer spriteRenderer;
        // Start is called before the first frame update
        private void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        // Update is called once per frame
        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
               RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
               if (hit.collider == GetComponent<Collider2D>())
                {
                    spriteRenderer.color = new Color(1,1,1,0.9f);
                    transform.DOScale(Vector3.one * 0.9f, 0.1f);
                }
            }
            else if (Input.GetMouseButton(0))
            {
                // The push applies on any held frame, wherever the pointer is, because the
                // collider is only tested on the press frame.
                Mgr.Instance.MiddleCtrl.AddForce(Vector3.left * Time.deltaTime * 2);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                spriteRenderer.color = new Color(1, 1, 1, 1.0f);
                // Release restores the colour and scale even if the press started off the button.
                transform.DOScale(Vector3.one , 0.1f);
            }
        }
    }
}
