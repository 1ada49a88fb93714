/*
 * Wobbles this transform through four rotation-and-offset poses, 0.1 s apart, while a flag stays
 * set, then snaps it back to the origin. StartShake sets the flag and starts the loop, and
 * StopShake only clears the flag.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
public class UIShake : MonoBehaviour
{
    bool isShake = true;
    RectTransform rect;
    WaitForSeconds wait = new WaitForSeconds(0.1f);
    private void Start()
    {
        rect = transform as RectTransform;
    }

    public void StopShake()
    {
        isShake = false;
    }
    public void StartShake()
    {
        isShake = true;
        // Each call starts another coroutine, so two running loops would both write the transform.
        StartCoroutine(ShakeIEnumerator());
    }
    IEnumerator ShakeIEnumerator()
    {
        // The flag is read only once per four-step cycle, so after StopShake the loop may run up
        // to 0.4 s before it resets.
        while (isShake)
        {
            yield return wait;
            transform.localEulerAngles = new Vector3(0, 0, 30);
            transform.localPosition = Vector3.up * 10;
            yield return wait;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            transform.localPosition = Vector3.down * 10;
            yield return wait;
            transform.localEulerAngles = new Vector3(0, 0, -30);
            transform.localPosition = Vector3.left * 10;
            yield return wait;
            transform.localEulerAngles = new Vector3(0, 0, 0);
            transform.localPosition = Vector3.right * 10;
        }
        transform.localEulerAngles = new Vector3(0, 0, 0);
        transform.localPosition = Vector3.zero;
    }
}
