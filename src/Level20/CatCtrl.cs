/*
 * The cat's paw. On a repeating timer it stretches its hand out and shows a tip. When the hand's
 * trigger meets the object named targetPoint, the paw switches to Catch and tells that object's
 * parent DustpanCtrl to head for the cat. Shoushou pulls the hand back, and Cancel stops further
 * reaches.
 */
using UnityEngine;
namespace Level20{
    public enum CatState
    {
        None,
        Shenshou,
        Shoushou,
        Catch
    }
    public class CatCtrl : SingletonMono<CatCtrl>
    {
        public Transform hand;
        public CatState catState;
        public GameObject catTips;
        void Start()
        {
            // The interval is rolled once here, so each reach after the first one at 5 s is spaced
            // by the same 11–15 s value.
            InvokeRepeating("Shenshou", 5f, Random.Range(11f, 15f));
        }

        public void Shenshou()
        {
            // A cat holding the dustpan ignores new reach ticks until Shoushou moves it out of
            // Catch.
            if (catState == CatState.Catch)
            {
                return;
            }
            catState = CatState.Shenshou;
            catTips.gameObject.SetActive(true);
            ModuleManager.Instance.timeManager.AddSchedule(new TimeManager.TaskEvent(() => 
            {
                catTips.gameObject.SetActive(false);
            }), 2000);
        }

        public void Shoushou()
        {
            catState = CatState.Shoushou;
        }

        void Update()
        {
            switch (catState)
            {
                case CatState.Shenshou:
                    hand.localScale += new Vector3(0, 1f, 0) * Time.deltaTime;
                    break;
                case CatState.Catch:
                    // While holding, the hand shrinks slowly, at 0.06 per second instead of 1.
                    hand.localScale -= new Vector3(0f, 0.06f, 0) * Time.deltaTime;
                    break;
                case CatState.Shoushou:
                    hand.localScale -= new Vector3(0, 1f, 0) * Time.deltaTime;
                    // Only the retract state returns to None, once the hand's y scale has dropped
                    // to 0.2 or less.
                    if (hand.localScale.y <= 0.2f)
                    {
                        catState = CatState.None;
                    }
                    break;
            }
        }

        public void Cancel()
        {
            CancelInvoke();
        }

        private void OnTriggerEnter2D(Collider2D collision)
        {
            if(collision.gameObject.name == "targetPoint")
            {
                catState = CatState.Catch;
                collision.transform.parent.GetComponent<DustpanCtrl>().GotoCat();
            }
        }
    }
}
