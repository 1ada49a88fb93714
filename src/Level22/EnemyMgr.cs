/*
 * Spawns random enemy prefabs at the top of the play area and declares victory after destroyTime
 * seconds.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Level22
{
    public class EnemyMgr : SingletonMono<EnemyMgr>
    {
        public int destroyTime = 60;
        public List<GameObject> enemys;
        
        void Start()
        {
            // Integer ranges exclude the maximum, so the first enemy appears after 2 to 5 s and
            // later ones every 1 to 3 s.
            Invoke("CreatEnemy", Random.Range(2, 6));
            ModuleManager.Instance.timeManager.AddSchedule(() =>
            {
                // After 60 s by default (60 × 1000 ms), spawning stops and then victory is
                // declared.
                CancelInvoke();
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            },destroyTime*1000);
        }

        void CreatEnemy()
        {
            var go = Instantiate(enemys[Random.Range(0, enemys.Count)]);
            go.transform.position =new Vector3(Random.Range(-2.83f, 2.83f), 3.28f, 0); 
            go.gameObject.SetActive(true);
            Invoke("CreatEnemy", Random.Range(1, 4));
        }
    }
}
