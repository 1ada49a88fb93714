/*
 * Spawns bubbles repeatedly by re-invoking CreateBubble after a random 0–1 second gap each time.
 * Each copy is placed at a random local x within minMaxX, from x to y, and at y -1.42.
 */
using DG.Tweening;
using UnityEngine;
namespace Level20{
    public class BubbleMgr : MonoBehaviour
    {
        public Vector2 minMaxX;
        public GameObject itemPre;
        void Start()
        {
            Invoke("CreateBubble", Random.Range(0f, 1f));
        }

        void CreateBubble()
        {
            GameObject go = Instantiate(itemPre);
            go.transform.SetParent(this.transform, false);
            go.transform.localPosition = new Vector3(Random.Range(minMaxX.x, minMaxX.y), -1.42f, 0);
            go.gameObject.SetActive(true);
            Invoke("CreateBubble", Random.Range(0f, 1f));
        }
    }
}
