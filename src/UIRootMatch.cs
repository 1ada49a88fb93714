/*
 * Sets the CanvasScaler on Start to match width on screens 9:16 or narrower and height on wider
 * ones, then keeps the canvas across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIRootMatch : MonoBehaviour
{

    void Start()
    {
        if ((Screen.width / (float)Screen.height) <= (9 / (float)16))
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 0;
        }
        else
        {
            GetComponent<CanvasScaler>().matchWidthOrHeight = 1;
        }
        DontDestroyOnLoad(this.gameObject);
    }

}
