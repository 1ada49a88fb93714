/*
 * A cooked dumpling, active once AliveDumplingsMove enables this component. It rises to local y
 * 0.8 over three seconds, then becomes tappable, bobs between 0.8 and 0.7, shows a speech bubble
 * and starts an 8000 timer. Tapping it hides it and spawns a cooked copy through CallBackClass. If
 * it is still active when the timer fires, the level is lost with GameDefeat0.
 */
using DG.Tweening;
using UnityEngine;
namespace Level20{
    public class CookedDumplingsMove : MonoBehaviour
    {
        public Vector2 minMaxX;
        void Start()
        {
            transform.DOLocalMoveY(0.8f, 3f).onComplete = () =>
            {
                // The collider stays off until the rise ends, so earlier tap raycasts cannot hit
                // it.
                GetComponent<Collider2D>().enabled = true;
                transform.DOLocalMoveY(0.7f, 0.5f).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
                Instantiate(SingletonMono<Mgr>.Instance.cookedDumplingsSpeak.gameObject).SetActive(true);
                ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => 
                {
                    if (this.gameObject.activeSelf)
                    {
                        StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                    }
                }), 8000);
            } ;
        }

        void Update()
        {
            transform.localPosition = new Vector3(Mathf.Clamp(transform.localPosition.x, minMaxX.x, minMaxX.y), transform.localPosition.y, transform.localPosition.z);
            for (int i = 0; i < Input.touchCount; i++)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position), Vector3.forward);
                    if (hit.collider == GetComponent<Collider2D>())
                    {
                        this.gameObject.SetActive(false);
                        SingletonMono<CallBackClass>.Instance.ClickCookedDumplings();
                    }
                }
            }
        }
    }
}
