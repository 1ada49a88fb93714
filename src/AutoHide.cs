/*
 * Deactivates its own game object two seconds after each time it is enabled.
 */
using UnityEngine;

public class AutoHide : MonoBehaviour {

    private void OnEnable()
    {
        Invoke("Hide", 2f);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

}
