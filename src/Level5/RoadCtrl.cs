        /*
         * Scrolls the road upward until it reaches y = 14.72, then ends the game and lets the
         * player fall to victory.
         */
        using UnityEngine;
        namespace Level5
        {
        public class RoadCtrl : MonoBehaviour
        {
            public float speed = 5;
            private void Start()
            {
            }

            private void Update()
            {
                if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver) return;
                transform.Translate(Vector3.up * Time.deltaTime * speed);
                // Checked every frame. Setting GameOver before calling Fall stops this Update, so
                // Fall is called only once.
                if (transform.position.y >= 14.72f)
                {
                    StaticConstVariable.baseLevelMgr.GameState = GameState.GameOver;
                    Mgr.Instance.me.Fall();
                }
            }
        }
        }
