/*
 * Callback with the UI equip node signature that hides the dish object; both arguments are
 * ignored.
 */
using UnityEngine;

namespace Level4
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject dish;

        public void HideDish(UiEquiptNode uiEquiptNode, EquiptNode myself)
        {
            dish.gameObject.SetActive(false);
        }
    }
}
