/*
 * Spawns a burst of pooled coin, diamond or star objects around a start point, one object per
 * frame. Each object is handed to its CoinMoveCtrl, which flies it to the target and runs the
 * given action when it arrives. All spawned objects are parented to this manager's transform, and
 * CoinMoveCtrl returns them to the pool under the same transform.
 */
using UnityEngine;
using System.Collections;
using System;

public class CoinCollectMgr : SingletonMono<CoinCollectMgr>
{
    [SerializeField]
    GameObject CoinPrefab;
    [SerializeField]
    GameObject DiamondPrefab;
    [SerializeField]
    GameObject StarPrefab;

    //记录硬币的总量
    private const string coinKey = "coinKey";

    /// <summary>
    /// Entry point. The burst runs as a coroutine on this object, so deactivating its GameObject
    /// stops any pieces not yet spawned.
    /// </summary>
    public void PlayAnimation(Vector3 start, Vector3 target, System.Action action, int count = 25, CoinOrDiamond coinOrDiamond = CoinOrDiamond.Coin)
    {
        StartCoroutine(Move(start, target, action, count, coinOrDiamond));
    }

    private IEnumerator Move(Vector3 start, Vector3 target, Action action, int count, CoinOrDiamond coinOrDiamond = CoinOrDiamond.Coin)
    {


        GameObject goPre = null;

        switch (coinOrDiamond)
        {
            case CoinOrDiamond.Coin:
                Print.Log("Coin");
                goPre = CoinPrefab;

                break;
            case CoinOrDiamond.Diamond:
                Print.Log("Diamond");
                goPre = DiamondPrefab;

                break;
            case CoinOrDiamond.Star:
                Print.Log("Diamond");
                goPre = StarPrefab;
                break;
        }

        for (int i = 0; i < count; i++)
        {
            // The pool key is the enum name, such as "Coin", so each kind is pooled separately
            // with its own prefab.
            GameObject go = MonoSingleton<ModuleManager>.Instance.poolManager.CreateObject(coinOrDiamond.ToString(), goPre, transform);
            // Scatters each piece up to 0.2 units on x and y around start, so pieces do not spawn
            // stacked on one point.
            go.transform.position = start + new Vector3(UnityEngine.Random.Range(-0.2f, 0.2f), UnityEngine.Random.Range(-0.2f, 0.2f), 0);
            go.SetActive(true);     //这里乱写的，单纯防止忘记设置activi=true
            go.transform.SetParent(transform);
            // Every piece gets the same action, so it runs once per arriving piece: with the
            // default count of 25, it runs 25 times.
            go.GetComponent<CoinMoveCtrl>().SetTarget(target, action);
            // Waits one frame per piece, so 25 pieces appear over 25 frames.
            yield return null;
        }
    }



}
