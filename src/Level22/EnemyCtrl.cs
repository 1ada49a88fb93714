/*
 * Moves an enemy back and forth inside x ∈ [-2.83, 2.83], re-rolling direction and speed at random
 * intervals. It takes five hits (hp 5) before it is destroyed and leaves a reward behind. An enemy
 * whose y drops below -6 makes the player sad and ends the level in defeat.
 */
using UnityEngine;

namespace Level22
{
    public class EnemyCtrl : MonoBehaviour
    {
        public int hp = 5;
        public GameObject rewardPre;
        private float speedX = 1;

        public bool isLeft = true;
        void Start()
        {
            // Random.Range with ints excludes the maximum, so this is a 50/50 pick.
            isLeft = Random.Range(0, 2) == 1;
            Invoke("RandomFunction",Random.Range(0f,2f));
        }

        public void Demage()
        {
            hp--;
            GetComponent<Effect>().Scale();
            if (hp <= 0)
            {
                Destroy(gameObject);
                // Destroy takes effect at the end of the frame, so transform.position is still
                // valid for placing the reward.
                var reward = Instantiate(rewardPre);
                reward.gameObject.SetActive(true);
                reward.transform.position = transform.position;
            }
        }


        private void Update()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                gameObject.SetActive(false);
            }
            // When isLeft is true, Vector3.left is kept as is and the enemy moves toward negative
            // x; when false, it moves toward positive x.
            transform.Translate((isLeft?1:-1) * Vector3.left * Time.deltaTime * speedX);
            if (transform.position.y < -6f)
            {
                SingletonMono<Me>.Instance.Sad();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.GameDefeat0);
            }
            
            
            
            if (transform.position.x < -2.83f)
            {
                isLeft = false;
            }else if (transform.position.x > 2.83f)
            {
                isLeft = true;
            }
        }

        void RandomFunction()
        {
            isLeft = Random.Range(0, 2) == 1;
            speedX = Random.Range(1f, 3f);
            Invoke("RandomFunction",Random.Range(0f,2f));
        }
    }
}
