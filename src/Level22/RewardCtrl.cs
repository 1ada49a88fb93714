/*
 * A spawned reward shows the player's happy face, then removes itself after 2 s.
 */
using UnityEngine;

namespace Level22
{
    public class RewardCtrl : MonoBehaviour
    {
        void Start()
        {
            SingletonMono<Me>.Instance.Happy();
            Destroy(gameObject, 2f);
        }
    }
}
