/*
 * Moves an object sideways in a balancing game. Each frame it drifts right at speed, plus a random
 * jitter whose direction is re-picked at random intervals, and UIButton pushes it left while the
 * button is held. Leaving the x range from -2.2 to 1.74 reports one of two defeats and stops Mgr's
 * countdown. Start holds the game in GameOver until a 3000 schedule sets GameStart, so nothing
 * moves before then.
 */
using Helper;
using UnityEngine;
using static TimeManager;

namespace Level15
{
    public class MiddleCtrl : MonoBehaviour
    {
       public bool isRight = true;

        public float speed = 2.0f;
        public Transform animations;

        private bool isLeft = false;

        // Use this for initialization
        void Start()
        {
            // Starts the self-rescheduling direction picker after a random delay of 0 to 1 second.
            Invoke("PrivateAddForce", Random.Range(0.0f,1.0f));
            StaticConstVariable.baseLevelMgr.GameState = GameState.GameOver;
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(new(() =>
            {
                StaticConstVariable.baseLevelMgr.GameState = GameState.GameStart;
            }),3000);
        }

        private void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }

            // Keeps the animations transform aligned with this object on x while it keeps its own
            // y and z.
            animations.transform.position = new(transform.position.x, animations.transform.position.y, animations.transform.position.z);

            if (isLeft)
            {
                AddForce(Vector3.left * Time.deltaTime * Random.Range(0.5f, 1));
            }
            else 
            {
                AddForce(Vector3.right * Time.deltaTime * Random.Range(0.5f, 1));
            }
            // The constant rightward drift is applied on top of the jitter. With the default speed
            // of 2, the jitter of at most 1 unit per second to the left still leaves a net
            // rightward motion of at least 1 unit per second.
            AddForce(Vector3.right * Time.deltaTime * speed);


            // Past 1.74 reports GameDefeat1 and below -2.2 reports GameDefeat0. Both branches
            // cancel Mgr's countdown and this object's pending direction picker.
            if (transform.position.x > 1.74f)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat1);
                SingletonMono<Mgr>.Instance.Cancel();
                CancelInvoke();
            }

            if (transform.position.x < -2.2f)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
                SingletonMono<Mgr>.Instance.Cancel();
                CancelInvoke();
            }
        }

        public void AddForce(Vector3 vector)
        {
            transform.position += vector;
        }

        private void PrivateAddForce()
        {
            // The integer Random.Range excludes its maximum, so it yields 1 to 10. Values 1 to 4
            // choose left (40%) and 5 to 10 choose right (60%).
            if (Random.Range(1,11)<5)
            {
                isLeft = true;
            }
            else
            {
                isLeft = false;
            }
            Invoke("PrivateAddForce", Random.Range(0.25f, 0.75f));
        }
    }
}
