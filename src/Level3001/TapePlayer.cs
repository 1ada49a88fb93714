/*
 * Drag-to-launch player. Pressing records a start point, holding rotates and stretches an aim
 * arrow, and releasing pushes the Rigidbody2D opposite the drag and spends one shot. canShot stays
 * false until the body rests with shots left, and CallBackClass reads shotNum, rig2d and isDead to
 * decide the outcome. Leaving the ±5 by ±6.4 area marks the player dead and destroys it after a
 * shrink tween.
 */
using DG.Tweening;
using UnityEngine;

namespace Level3001
{
    public class TapePlayer : MonoBehaviour
    {
        public Transform aimNode;
        public Transform handNode;
        public Rigidbody2D rig2d;
        /// <summary>
        /// Force scale. On release the push is force × squared drag length / 100.
        /// </summary>
        public int force = 1000;
        public bool canShot = true;
        public int shotNum = 1;
        private bool isAim;
        public Vector3 startPos;
        /// <summary>
        /// Starts at (0,1,0) and is replaced by the mouse world point on every frame that reads
        /// input.
        /// </summary>
        private Vector3 wpos = new Vector3(0,1,0);
        public bool isDead;

        void Start()
        {
            
        }

        void aim()
        {
            // The arrow's z angle is 180 minus the signed angle from up to wpos - startPos, so the
            // arrow points opposite the drag, along the launch direction.
            aimNode.eulerAngles = new Vector3(aimNode.eulerAngles.x, aimNode.eulerAngles.y,180- Vector2.SignedAngle(wpos - startPos, Vector3.up));
            handNode.eulerAngles = aimNode.eulerAngles;
            handNode.transform.position = transform.position;
            var scale = aimNode.GetChild(0).localScale;
            var drag = (Vector2)(startPos - wpos);
            // Arrow length grows with the squared drag: a 3 unit drag gives 0.5 + 9/100 = 0.59.
            scale.x = 0.5f + drag.sqrMagnitude / 100;
            aimNode.GetChild(0).localScale = scale;
        }

        void Update()
        {
            if (isDead) return;
            // After this bounds branch the method still reads input in the same frame. isDead
            // stops it from the next frame on.
            if (transform.position.x <= -5 || transform.position.x >= 5)
            {
                isDead = true;
                if (transform.position.y <= -6.4 || transform.position.y > 6.4)
                {
                    transform.DOScaleX(0, 0.2f).onComplete=()=>
                    {
                        Destroy(gameObject);
                    };
                    transform.DOScaleY(0, 0.2f);
                }
                transform.DOScaleX(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
                
            }
            else if(transform.position.y <= -6.4 || transform.position.y > 6.4)
            {
                isDead = true;
                if (transform.position.x <= -5 || transform.position.x >= 5)
                {
                    transform.DOScaleX(0, 0.2f).onComplete=()=>
                    {
                        Destroy(gameObject);
                    };
                    transform.DOScaleY(0, 0.2f);
                }
                transform.DOScaleY(0, 0.2f).onComplete = () =>
                {
                    Destroy(gameObject);
                };
            }
            // Clicks over GUI elements neither aim nor shoot.
            if (UIRoot.CheckGuiRaycastObjects()) return;
               
            if (!canShot)
            {
                // Shooting is re-enabled only at rest with shots left. With the default shotNum of
                // 1, it never re-enables after the first shot.
                canShot = rig2d.velocity == Vector2.zero && shotNum > 0;
                return;
            }
            wpos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            if (!isAim && Input.GetMouseButtonDown(0) )
            {
                isAim = true;
                startPos = wpos;
                // The start point is shifted up by 0.1, so releasing without moving still gives a
                // drag of (0, 0.1) rather than zero.
                startPos.y += 0.1f;
                aimNode.gameObject.SetActive(true);
                handNode.gameObject.SetActive(true);
                handNode.GetChild(0).gameObject.SetActive(true);
                handNode.GetChild(1).gameObject.SetActive(false);
                handNode.GetChild(2).gameObject.SetActive(false);
            }
            else if (isAim&&Input.GetMouseButton(0))
            {
                aim();
            }
            else if (isAim&&Input.GetMouseButtonUp(0))
            {
                isAim = false;
                canShot = false;
                shotNum -= 1;
                aimNode.gameObject.SetActive(false);
                Vector2 drag = startPos - wpos;
                // Example: a drag of length 2 with force 1000 gives a push of 1000 × 4 / 100 = 40
                // along the drag direction.
                rig2d.AddForce(drag.normalized * force * drag.sqrMagnitude /100);
                handNode.GetChild(0).gameObject.SetActive(false);
                handNode.GetChild(1).gameObject.SetActive(true);
                handNode.GetChild(2).gameObject.SetActive(true);
                // Hand child 2 hides after a delay argument of 100, and the whole hand after 500.
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
                {
                    handNode.GetChild(2).gameObject.SetActive(false);
                }),100);
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(()=>
                {
                    handNode.gameObject.SetActive(false);
                }),500);
                
                // Setting a small velocity now makes it non-zero before the queued force is
                // applied. The zero-velocity checks here and in CallBackClass therefore do not see
                // the body as resting in the frames right after release.
                rig2d.velocity = (startPos - wpos).normalized * 0.1f;
            }
        }
    }
}
