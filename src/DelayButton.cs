/*
 * Makes a Button that plays the click sound and then blocks further clicks for 0.6 s, to stop
 * rapid repeat presses.
 */
using UnityEngine.UI;

public class DelayButton : Button
{
    protected override void Awake()
    {
        onClick.AddListener(() =>
        {
            SingletonMono<AudioManger>.Instance.PlayButtonClickAudio();
            interactable = false;
            // Invoke finds OpenClick by its name, so renaming that method stops the button from
            // re-enabling.
            Invoke("OpenClick", 0.6f);
            
        });
    }

    void OpenClick()
    {
        interactable = true;
    }

}
