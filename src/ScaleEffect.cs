/*
 * Gives a one-frame 1.1 scale pulse: it waits a frame, scales up, waits another frame, then resets
 * to 1.
 */
using System.Collections;
using UnityEngine;

public class ScaleEffect : MonoBehaviour
{
   
    IEnumerator PlayAnimation()
    {
       

        yield return null;

        transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);

        yield return null;

        transform.localScale = new Vector3(1f, 1f, 1f);
    }

   public void PlayAni() 
    {
        StartCoroutine(PlayAnimation());
    }    
}
