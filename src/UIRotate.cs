/*
 * Spins this object around its Z axis at speed degrees per second.
 */
using UnityEngine;

/// <summary>
/// UI旋转
/// </summary>
public class UIRotate : MonoBehaviour
{
    public float speed = 90.0f;

    void Update()
    {
        transform.Rotate(UnityEngine.Vector3.forward, Time.deltaTime * speed);
    }

}
