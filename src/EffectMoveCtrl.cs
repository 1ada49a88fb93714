/*
 * Makes an effect follow a target each frame at a vertical offset, optionally copying its local
 * scale, and hides the effect once the target is deactivated.
 */
using UnityEngine;

public class EffectMoveCtrl : MonoBehaviour
{
    Transform owener;
    float height;
    bool isUseScale = true;

    public void SetTarget(Transform owener, float height = 0 , bool isUseScale = true)
    {
        this.owener = owener;
        this.height = height;
        this.isUseScale = isUseScale;
    }

    void Update()
    {
        if (owener == null)
            return;

        // The position is still written on this frame; after that, Update stops running because
        // the object is inactive.
        if (owener.gameObject.activeSelf == false)
        {
            transform.gameObject.SetActive(false);
        }

        transform.position = owener.position +  Vector3.up * height;

        if(isUseScale)
        {
            transform.localScale = owener.transform.localScale;
        }
       
    }
}
