/*
 * Keeps an effect on its target's position (raised by height), scale and rotation. It returns the
 * effect to the effect pool after destroyTime seconds, or as soon as the target is deactivated.
 */
using UnityEngine;

public class RunEffectCtrl : MonoBehaviour
{
    Transform owener;
    float height;

    public void SetTarget(Transform owener, float height = 0, float destroyTime = 1.0f)
    {
        this.owener = owener;
        this.height = height;

        // Close cancels the pending timer, so an early collection from Update is not followed by a
        // second collection.
        Invoke("Close", destroyTime);
    }

    void Update()
    {
        if (owener == null)
            return;

        if (owener.gameObject.activeSelf == false)
        {
            Close();
            transform.gameObject.SetActive(false);
        }

        transform.position = owener.position + Vector3.up * height;
        transform.localScale = owener.transform.localScale;
        transform.rotation = owener.transform.rotation;
    }

    void Close()
    {
        CancelInvoke();
        ModuleManager.Instance.effectManager.CollectEffect(this.gameObject);
    }
}
