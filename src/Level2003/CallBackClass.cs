/*
 * Opening the box only hides the box object.
 */
using UnityEngine;

namespace Level2003
{
    public class CallBackClass : MonoBehaviour
    {
        public GameObject box;
        public void openBox(string animationClipName,RaycastHit2D hit,EquiptNode myself)
        {
            box.gameObject.SetActive(false);
        }
        
    }
}
