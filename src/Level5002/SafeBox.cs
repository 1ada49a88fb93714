/*
 * Combination safe: each child of dial is a dial whose name is its step in degrees. Start turns
 * each dial to a random multiple of its step. Clicking the dialTrigger zooms the camera in,
 * clicking empty space zooms back out, dragging a dial turns it in step-sized jumps, and clicking
 * open checks whether every dial sits at 0. zoomState is 0 when zoomed out, 1 while the camera
 * tweens and 2 when zoomed in, and it decides which clicks count.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using Random = UnityEngine.Random;

namespace Level5002
{
    public class SafeBox : MonoBehaviour
    {
        private bool isDrag;
        private int zoomState;
        private Transform currDial;
        
        public GameObject dial;
        public Camera camera;
        public Vector3 initCameraPos;
        private Transform dialTrigger;
        public Animation anim;
        private float startAngle;
        private bool gameOver;
        
        private void Start()
        {
            initCameraPos = camera.transform.position;
            Vector3 angles = new Vector3();
            for (int i = 0; i < dial.transform.childCount; i++)
            {
                var dial = this.dial.transform.GetChild(i);
                // Each dial name must parse as a non-zero integer step.
                var step = int.Parse(dial.gameObject.name);
                angles.x = dial.eulerAngles.x;
                angles.y = dial.eulerAngles.y;
                // Integer division snaps the angle to the step: with step 30 and a roll of 100,
                // 100 / 30 = 3, giving 90.
                angles.z = Random.Range(0, 360) / step * step;
                dial.eulerAngles = angles;
            }
        }

        private void Update()
        {
            if (gameOver) return;
            if (!isDrag && Input.GetMouseButtonDown(0))
            {
                var hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector3.forward);
                if (hit.collider == null)
                {
                    if (zoomState == 2)
                    {
                        zoomState = 1;
                        camera.transform.DOMove(initCameraPos, 0.5f);
                        // Dividing by 0.6 undoes the zoom-in: an orthographic size of 5 goes to 3
                        // and back to 5.
                        camera.DOOrthoSize(camera.orthographicSize / 0.6f, 0.5f).onComplete = () =>
                        {
                            zoomState = 0;
                            dialTrigger.gameObject.SetActive(true);
                        };
                    }

                    return;
                }
                // Zooming in starts only from state 0. The trigger is hidden once zoomed in, so it
                // cannot be clicked again until the zoom-out.
                if (hit.collider.transform.gameObject.name.Equals("dialTrigger") && zoomState == 0)
                {
                    zoomState = 1;
                    dialTrigger = hit.collider.transform;
                    camera.transform.DOMove(new Vector3(hit.collider.transform.position.x, hit.collider.transform.position.y, camera.transform.position.z), 0.5f);
                    camera.DOOrthoSize(camera.orthographicSize * 0.6f, 0.5f).onComplete = () =>
                    {
                        zoomState = 2;
                        dialTrigger.gameObject.SetActive(false);
                    };
                    return;
                }
                if (hit.collider.transform.parent == dial.transform)
                {
                    isDrag = true;
                    currDial = hit.collider.transform;
                    // Adding the dial's current z lets turnDail's difference continue from where
                    // the dial already is.
                    startAngle = Vector2.SignedAngle(dial.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.up) + currDial.eulerAngles.z;
                }
                else if (hit.collider.transform.gameObject.name.Equals("open"))
                {
                    check();
                }
            }
            else if (isDrag && Input.GetMouseButton(0))
            {
                turnDail(int.Parse(currDial.gameObject.name));
            }
            else if (isDrag && Input.GetMouseButtonUp(0))
            {
                isDrag = false;
                currDial = null;
            }
        }

        private void turnDail(int step)
        {
            var angle = Vector2.SignedAngle(dial.transform.position - Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.up) - startAngle;
            // The int cast truncates toward zero: with step 30, -65 becomes -60.
            angle = (int)(angle / step) * step;
            // For a dial rotated only about z, forward is (0,0,1), so z becomes -angle. Example: a
            // dial at z 90 is grabbed at mouse angle 10, and the mouse moves to 40 with step 30.
            // Then startAngle is 100, angle is -60, and z becomes 60.
            currDial.eulerAngles = -currDial.forward * angle;
        }

        private void check()
        {
            bool allAtZero = true;
            for (int i = 0; i < dial.transform.childCount; i++)
            {
                // A dial counts as correct only when its z angle rounds to 0. With snapped steps,
                // a dial sitting just below 360 rounds to 360, which is 0 as well.
                int angle = (int) Mathf.Abs(Mathf.Round(dial.transform.GetChild(i).eulerAngles.z) % 360);
                if (angle != 0)
                {
                    allAtZero = false;
                    break;
                }
            }

            if (allAtZero)
            {
                anim.Play("open_right");
                gameOver = true;
                // gameOver stops all input. Victory0 is reported after a delay argument of 500
                // while open_right plays.
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => { StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0); }),500);
            }
            else
            {
                anim.Play("open_err");
            }
        }
    }
}
