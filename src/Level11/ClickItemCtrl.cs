/*
 * Reacts when the player clicks this item during play. It shows a knife at the click point,
 * rotated by angleZ. The item then floats up 0.2 units while fading out over one second, after
 * which the item and the knife are hidden. The click is reported once to the level manager through
 * Add.
 */
using UnityEngine;
using DG.Tweening;

namespace Level11
{
    public class ClickItemCtrl : MonoBehaviour
    {
        public GameObject Knife;
        public float angleZ;
        void Update()
        {
            // Clicks are ignored while the game is over or an animation is playing.
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver || StaticConstVariable.baseLevelMgr.GameState == GameState.GamePlayingAnim)
                return;
            if (Input.GetMouseButtonDown(0))
            {
                RaycastHit2D hitInfo = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                // A click only counts when the collider the ray hits is this object's own
                // collider.
                if (hitInfo.collider == GetComponent<Collider2D>())
                {
                    Knife.gameObject.SetActive(true);
                    Knife.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
                    // Sets z to 0 so the knife lies on the 2D plane whatever the camera's depth.
                    Knife.transform.position = new Vector3(Knife.transform.position.x, Knife.transform.position.y, 0);
                    Knife.transform.localEulerAngles = new Vector3(0, 0, angleZ);
                    transform.DOMoveY(transform.position.y + .2f, 1f);
                    transform.GetComponent<SpriteRenderer>().DOColor(new Color(1, 1, 1, 0), 1).onComplete = () =>
                    {
                        gameObject.SetActive(false);
                        Knife.gameObject.SetActive(false);
                    };
                    // The collider is turned off at once, so a second click during the one-second
                    // fade cannot call Add again.
                    GetComponent<Collider2D>().enabled = false;
                    SingletonMono<Mgr>.Instance.Add();
                }
            }
        }
    }
}
