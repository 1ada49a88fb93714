/*
 * Starts the timed defeat check in CallBackClass.BeginAnimation and hides this object two seconds
 * later.
 */
using UnityEngine;
namespace Level20{
    public class BeginCtrl : MonoBehaviour
    {
        void Start()
        {
            SingletonMono<CallBackClass>.Instance.BeginAnimation();
            Invoke("Hide", 2f);
        }

        void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
