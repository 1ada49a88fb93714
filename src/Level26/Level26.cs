/*
 * Runs a fireworks tapping level. Mgr spawns a random UI firework at a random spawn point every 0
 * to 0.6 s until the game is over. Tapping one hides it, spawns a random burst and passes a 0.01
 * step to the level progress, which reports victory once TwoDProgress is full. FireworksItem is a
 * burst: it clones a random prefab, plays its particle systems, plays a sound for its type and
 * hides after time seconds.
 */
using DG.Tweening;
using Helper;
using System.Collections.Generic;
using UnityEngine;

namespace Level26
{
    public class FireworksItem : MonoBehaviour
    {
        public float time = 3;
        public FireworkType fireworkType;
        public GameObject[] prefabs;
        public GameObject go;
        public bool isHide = true;
        void Start()
        {
            // Integer Random.Range excludes its upper bound, so any index from 0 to Length-1 can
            // be drawn.
            go = GameObject.Instantiate(prefabs[Random.Range(0, prefabs.Length)].gameObject);
            go.transform.SetParent(transform, false);
            go.transform.localPosition = Vector3.zero;
            go.SetActive(true);
            var particleSystems = go.GetComponentsInChildren<ParticleSystem>();
            for (int i = 0; i < particleSystems.Length; i++)
            {
                particleSystems[i].Play();
            }
            // Hide runs after time seconds, 3 by default; with isHide false the burst stays
            // active.
            Invoke("Hide", time);
            switch (fireworkType)
            {
                case FireworkType.chongtianlei:
                    MonoSingleton<ModuleManager>.Instance.audioManger.Play_chongtianlei();
                    break;
                case FireworkType.dimianpenshe:
                    MonoSingleton<ModuleManager>.Instance.audioManger.Play_dipen();
                    break;
                case FireworkType.moshudan:
                    MonoSingleton<ModuleManager>.Instance.audioManger.Play_moshudan();
                    break;
            }
        }
        void Hide()
        {
            if (isHide)
            {
                go.gameObject.SetActive(false);
                gameObject.SetActive(false);
            }
        }
    }

    public class Mgr : SingletonMono<Mgr>
    {
        public List<GameObject> uIfireWorks;
        public List<Transform> poses;
        public SpriteRenderer progress;
        public TwoDProgress TwoDProgress;
        void Start()
        {
            // Starts the spawn loop after a random 0 to 0.6 s delay; CreateFireWork reschedules
            // itself the same way.
            Invoke("CreateFireWork", Random.Range(0f, 0.6f));
            // Pushes a zero step through the progress bar and its full check before any tap.
            UpdateProgress(0);
        }
        void CreateFireWork()
        {
            // Once the game is over the loop ends, because no further Invoke is scheduled.
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                return;
            }
            GameObject go = GameObject.Instantiate(uIfireWorks[Random.Range(0, uIfireWorks.Count)]);
            go.gameObject.SetActive(true);
            go.transform.position = poses[Random.Range(0, poses.Count)].position;
            Invoke("CreateFireWork", Random.Range(0f, 0.6f));
        }
        public void UpdateProgress(float percent)
        {
            TwoDProgress.UpdateProgressByPercent(percent);
            if (TwoDProgress.isFull)
            {
                StaticConstVariable.baseLevelMgr.GameResultAction(GameResult.Victory0);
            }
        }
    }

    public class UIFireworkItem : MonoBehaviour
    {
        public Transform firework;
        /// <summary>
        /// Shared by all instances. Each Start takes the next two values, so the first item gets
        /// 101 and 102 and the next gets 103 and 104, which draws newer fireworks on top.
        /// </summary>
        public static int sortingOrder = 100;
        public SpriteRenderer sp1;
        public SpriteRenderer sp2;
        void Start()
        {
            sortingOrder++;
            sp1.sortingOrder = sortingOrder;
            sortingOrder++;
            sp2.sortingOrder = sortingOrder;
            // Each firework destroys itself 6 s after Start, whether tapped or not.
            Destroy(gameObject, 6);
        }

        void Update()
        {
            // At game over, the Rigidbody2D is removed so physics no longer moves it, and Update
            // is disabled.
            if (StaticConstVariable.baseLevelMgr.GameState == GameState.GameOver)
            {
                Destroy(GetComponent<Rigidbody2D>());
                this.enabled = false;
                return;
            }
            // Only touch input is read here, and each touch that began this frame is tested.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    // 构造射线
                    // 注意：转换为世界坐标
                    Vector2 worldPosition = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                    RaycastHit2D hit = Physics2D.Raycast(worldPosition, Vector3.forward);

                    if (hit.collider == GetComponent<Collider2D>())
                    {
                        // Hidden rather than destroyed; the Destroy scheduled in Start still
                        // removes it later.
                        gameObject.SetActive(false);
                        CreateFirework();
                        SingletonMono<Mgr>.Instance.UpdateProgress(0.01f);
                    }
                }
            }
        }
        void CreateFirework()
        {
            // Clones a random child of firework as the burst. Having no parent, the clone keeps
            // its template's world position.
            GameObject.Instantiate(firework.GetChild(Random.Range(0, firework.childCount)).gameObject).SetActive(true);
        }
    }
}
