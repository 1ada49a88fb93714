/*
 * Singleton whose ShowToast and Update are empty, so no toast appears.
 */
using UnityEngine;

public class ToastManager : SingletonMono<ToastManager>
{
	public void ShowToast(string msg)
    {
    }

    void Update ()
    {
	}
}
