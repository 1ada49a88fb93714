/*
 * Turns a Button into an on/off switch that shows openSprite or closeSprite on its child Open and
 * reports each click's new state to handle. Init and SetOn set the state and picture without
 * calling handle; only clicks call it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIToggle : MonoBehaviour
{
    public bool isOn = true;
    [Header("°´¼ü¿ª¹Ø×´Ì¬")] public Sprite openSprite;
    public Sprite closeSprite;
    Image showImage;
    public UnityAction<bool> handle;
    public void Init(UnityAction<bool> handle, bool isOn)
    {
        this.handle = handle;
        SetOn(isOn);
    }
    void Awake()
    {
        // SetOn and Init use showImage, so they need Awake to have run first.
        showImage = Helper.TransformHelper.FindChildByName(transform, "Open").GetComponent<Image>();

        GetComponent<Button>().onClick.AddListener(() =>
        {
            isOn = !isOn;
            Show();
            handle?.Invoke(isOn);
        });
    }
    void Show()
    {
        if (isOn)
        {
            showImage.sprite = openSprite;
            // SetNativeSize resizes the image to each sprite's own pixel size, so the two states
            // may differ in size.
            showImage.SetNativeSize();

        }
        else
        {

            showImage.sprite = closeSprite;
            showImage.SetNativeSize();
        }
    }
    public void SetOn(bool isOn)
    {
        this.isOn = isOn;
        Show();
    }
}
