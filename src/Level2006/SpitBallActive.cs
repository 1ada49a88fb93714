/*
 * Exposes the singleton's spitballActive, so the spitball reappears at its cached start position.
 */
using UnityEngine;

namespace Level2006
{
    public class SpitBallActive : MonoBehaviour
    {
        public void SpitBallActiveAction()
        {
            SingletonMono<CallBackClass>.Instance.spitballActive();
        }
    }
}
