/*
 * Spawns an active sheep named sheep from sheepPre every two seconds, starting after three
 * seconds, until the game state becomes GameOver.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace Level2002{
    public class SheepManager : SingletonMono<SheepManager>
    {
        public GameObject sheepPre;

        int count = 1000000000;
        void Start()
        {
            StartCoroutine(CreateSheepIEnumerator());
        }

        IEnumerator CreateSheepIEnumerator()
        {
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                yield break;
            }
            yield return new WaitForSeconds(3f);

            for (int i = 0; i < count; i++)
            {
                // GameOver is checked after each wait and before spawning, so no sheep appears
                // once the game has ended; sheep arrive at 3, 5, 7 s and so on.
                if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
                {
                    yield break;
                }
                CreateSheep();
                yield return new WaitForSeconds(2f);
                
            }
        }

        void CreateSheep()
        {
            GameObject go =  Instantiate<GameObject>(sheepPre);
            go.SetActive(true);
            go.gameObject.name = "sheep";
        }
    }
}
