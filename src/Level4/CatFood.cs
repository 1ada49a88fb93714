/*
 * Hides the dish when this object's own collider is clicked, as long as the level is not over.
 */
using UnityEngine;

namespace Level4
{
    public class CatFood : MonoBehaviour
    {
        public GameObject dish;
        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver) return;
            if (Input.GetMouseButtonDown(0))
            {
                // The ray starts at the clicked world point and runs along +z, picking up the 2D
                // collider under the cursor. Only a hit on this object's collider counts.
                RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider == GetComponent<Collider2D>())
                {
                    Print.Log("11111");
                    dish.gameObject.SetActive(false);
                }
            }
        }
    }
}
