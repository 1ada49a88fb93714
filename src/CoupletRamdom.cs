/*
 * After the time manager's 100-unit delay, with even odds (Random.Range(0,2) gives 0 or 1), places
 * goes[0] at (-x, y) and goes[1] at (x, y). With the defaults these are (-1,-5) and (1,-5), and
 * they are stored as each initPosition so that returns land there.
 */
using Level7;
using System.Collections.Generic;
using UnityEngine;

public class CoupletRamdom : MonoBehaviour
{
    public int x = 1;
    public int y = -5;

    public List<GameObject> goes;
    private void Awake()
    {
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
        {
            if(Random.Range(0,2) == 0)
            {
                goes[0].transform.position = new Vector3(-x, y, 0);
                goes[0].GetComponent<BaseEquipt>().initPosition = goes[0].transform.position;

                goes[1].transform.position = new Vector3(x, y, 0);
                goes[1].GetComponent<BaseEquipt>().initPosition = goes[1].transform.position;
            }
        }, 100);
    }
}
