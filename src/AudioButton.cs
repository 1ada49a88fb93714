/*
 * Makes a Button that, on each click, pops its own scale to 1.2 over 0.1 s, eases back to 1, and
 * plays the shared click sound.
 */
using UnityEngine.UI;
using DG.Tweening;

public class AudioButton : Button
{
    protected override void Awake()
    {
        onClick.AddListener(() =>
       {
           transform.DOScale(UnityEngine.Vector3.one * 1.2f, 0.1f).onComplete = () =>
           {
               transform.DOScale(UnityEngine.Vector3.one, 0.1f);
           };

           SingletonMono<AudioManger>.Instance.PlayButtonClickAudio();
       });
    }
}
