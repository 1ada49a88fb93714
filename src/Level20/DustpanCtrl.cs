/*
 * The dustpan the player clicks to start a dumpling into the water, and that the cat can drag
 * away. In None, a click on its collider starts the next dumpling. After CatCtrl calls GotoCat, it
 * creeps toward the cat and loses the level within 1.5 units unless it is clicked. A click snaps
 * it back to its start position and makes the cat retract. Update does nothing after game over.
 */
using DG.Tweening;
using UnityEngine;

namespace Level20
{
    public enum DustpanType
    {
        None,
        GotoCat,
        Hold,
    }
    public class DustpanCtrl : MonoBehaviour
    {
        public DustpanType dustpanType;
        Collider2D mcollider2D;

        Vector3 initPos;

        public Transform catTran;

        Vector3 gotoCatDir;
        Vector3 gotoInitDir;

        public bool isDrag = false;
        void Start()
        {
            mcollider2D = GetComponent<Collider2D>();
            // The world position is cached so GotoInit can restore it exactly.
            initPos = transform.position;
        }


        void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }

            // Hold has no case, so a dustpan in that state ignores input.
            switch (dustpanType)
            {
                case DustpanType.None:
                    if (Input.GetMouseButtonDown(0))
                    {
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                        if (hit.collider == mcollider2D)
                        {
                            SingletonMono<CallBackClass>.Instance.put_dumplings_in_water_start();
                        }
                    }
                    break;
                case DustpanType.GotoCat:
                    // The speed is 0.05 × 2 = 0.1 units per second; starting 3.5 units from the
                    // cat, it reaches the 1.5 limit after 20 seconds.
                    transform.position += gotoCatDir.normalized * 0.05f * Time.deltaTime * 2f;
                    if (Vector3.Distance(transform.position, catTran.position) <= 1.5f)
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat4);
                    }

                    if (Input.GetMouseButtonDown(0))
                    {
                        RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                        if (hit.collider == mcollider2D)
                        {
                            GotoInit();
                        }
                    }
                    break;
            }
        }

        public void GotoCat()
        {
            dustpanType = DustpanType.GotoCat;
            // The direction is taken once here, so the dustpan keeps this heading even if the cat
            // moves later.
            gotoCatDir = catTran.position - transform.position;
        }

        public void GotoNone()
        {
            isDrag = false;
            dustpanType = DustpanType.None;
        }

        void GotoInit()
        {
            SingletonMono<CatCtrl>.Instance.Shoushou();
            transform.position = initPos;
            dustpanType = DustpanType.None;
        }
    }
}
