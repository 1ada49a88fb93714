/*
 * Fire spawns a copy of the bullet prefab at initPos's world position and activates it.
 */
using UnityEngine;

public class GunCtrl : MonoBehaviour
{
    public GameObject bulletPre;
    public Transform initPos;
    public void Fire()
    {
        GameObject bullet = Instantiate(bulletPre);
        bullet.transform.position = initPos.position;
        bullet.SetActive(true);
    }
}
