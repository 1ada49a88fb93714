/*
 * Makes a Button that plays the shared click sound through AudioManger on each click and does
 * nothing else.
 */
using UnityEngine.UI;

public class AudioOnlyButton : Button
{
    protected override void Awake()
    {
        onClick.AddListener(() =>
        {
            SingletonMono<AudioManger>.Instance.PlayButtonClickAudio();
        });
    }
}
