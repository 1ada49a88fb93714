/*
 * Moves a dumpling along a three-point Catmull-Rom path in one second and, on arrival, calls
 * CallBackClass.PutDumplingsInPlate to update the pot count and plate.
 */
using DG.Tweening;
using UnityEngine;
namespace Level20{
    public class DumplingsMoveToPlate : MonoBehaviour
    {
        void Start()
        {
            Vector3[] path = new Vector3[] {
                new Vector3(-1.402009f, 2.007156f, -1.87793f),
                new Vector3(1.610426f, 2.108699f, -1.87793f),
                new Vector3(4.555166f, 0.8224906f, -1.87793f),
            };
            transform.DOPath(path, 1f, PathType.CatmullRom, PathMode.Full3D, 10).SetOptions(false).onComplete = () =>
            {
                SingletonMono<CallBackClass>.Instance.PutDumplingsInPlate();
            };
        }
    }
}
