/*
 * Decides the outcome of the shooting level each frame. This singleton counts enemies as the
 * children of enemys; FallCheck decrements that count as enemies leave the play area. The result
 * is settled once the player has no shots left and has come to rest.
 */
using DG.Tweening;
using UnityEngine;
namespace Level3001
{
    public class CallBackClass : SingletonMono<CallBackClass>
    {
        public TapePlayer player;
        public GameObject enemys;
        public int enemyNum;
        public bool gameOver;
        public bool gameing = false;
        public void StartGame(string anim)
        {
            gameing = true;
        }
        void Start()
        {
            // Each child of enemys needs a FallCheck, since only FallCheck decrements enemyNum.
            // For example, three children start the count at 3.
            enemyNum = enemys.transform.childCount;
        }

        void Update()
        {
            if (gameOver) return;
            // Unity's null test is also true after the player destroys itself on leaving the area,
            // and that counts as a defeat.
            if (player == null)
            {
                GameOver(GameResult.GameDefeat0);
                return;
            }

            if (player.shotNum > 0) return;
            // Victory needs no enemies left and a living player. Any other resting end, for
            // example one enemy still on the board, is GameDefeat0.
            if (player.rig2d.velocity == Vector2.zero)
            {
                if(enemyNum <= 0 && !player.isDead)
                {
                    GameOver(GameResult.Victory0);
                }
                else if(player.shotNum < 1)
                {
                    GameOver(GameResult.GameDefeat0);
                }
            }
        }

        private void GameOver(GameResult gameResult)
        {
            // Setting gameOver stops Update, so GameResultAction is called only once.
            gameOver = true;
            StaticConstVariable.baseLevelMgr.GameResultAction(gameResult);
            
        }
    }
}
