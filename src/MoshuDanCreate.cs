/*
 * On start, spawns an active copy of prefab as a child at this object's local origin and plays the
 * matching sound.
 */
using UnityEngine;

public class MoshuDanCreate : MonoBehaviour
{
    public GameObject prefab;

    void Start()
    {
        var effect = Instantiate(prefab);
        effect.SetActive(true);
        effect.transform.SetParent(this.transform);
        effect.transform.localPosition = Vector3.zero;
        MonoSingleton<ModuleManager>.Instance.audioManger.Play_moshudan();
    }

    public float speed = 2;
}
