/*
 * Shows one level button in one of five visual states. Awake caches the Image, and UPdateLevelType
 * then swaps the sprite, enables or disables the Button, and toggles the child objects named
 * "Right", "Lock", "Ad" and "TittleText". Those children are found by name on every call.
 */
using Helper;
using UnityEngine;
using UnityEngine.UI;

public class SelectLevelNormalItem : MonoBehaviour
{
    public Sprite normalSprite;
    public Sprite selectSprite;
    public Sprite lockSprite;
    /// <summary>
    /// Last state applied through UPdateLevelType; it starts as Unlock even before the visuals have
    /// been updated.
    /// </summary>
    public LevelType levelType = LevelType.Unlock;
 
    private Image image;
    /// <summary>
    /// The cached Image is used by UPdateLevelType, so that method must not run before Awake.
    /// </summary>
    void Awake()
    {
        image= GetComponent<Image>();
    }

    public void UPdateLevelType(LevelType levelType)
    {
        this.levelType = levelType;
        switch (levelType)
        {
            case LevelType.Unlock:
                image.sprite = normalSprite;
                TransformHelper.FindChildByName(transform, "Right").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Lock").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Ad").gameObject.SetActive(false);
                transform.GetComponent<Button>().enabled = true;
                TransformHelper.FindChildByName(transform, "TittleText").gameObject.SetActive(true);
                break;
            // Lock is the only state that disables the Button. WatchTv shows the same lock sprite
            // but keeps the Button enabled and also shows the "Ad" child.
            case LevelType.Lock:
                image.sprite = lockSprite;
                TransformHelper.FindChildByName(transform, "Right").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Lock").gameObject.SetActive(true);
                TransformHelper.FindChildByName(transform, "Ad").gameObject.SetActive(false);
                transform.GetComponent<Button>().enabled = false;
                TransformHelper.FindChildByName(transform, "TittleText").gameObject.SetActive(false);
                break;
            case LevelType.WatchTv:
                image.sprite = lockSprite;
                TransformHelper.FindChildByName(transform, "Right").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Lock").gameObject.SetActive(true);
                TransformHelper.FindChildByName(transform, "Ad").gameObject.SetActive(true);
                transform.GetComponent<Button>().enabled = true;
                TransformHelper.FindChildByName(transform, "TittleText").gameObject.SetActive(false);
                break;
            case LevelType.Finished:
                image.sprite = normalSprite;
                TransformHelper.FindChildByName(transform, "Right").gameObject.SetActive(true);
                TransformHelper.FindChildByName(transform, "Lock").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Ad").gameObject.SetActive(false);
                transform.GetComponent<Button>().enabled = true;
                TransformHelper.FindChildByName(transform, "TittleText").gameObject.SetActive(true);
                break;
            // Select leaves the "Right" child as it was. An item that was Finished before being
            // selected therefore keeps its mark visible.
            case LevelType.Select:
                image.sprite = selectSprite;
                TransformHelper.FindChildByName(transform, "Lock").gameObject.SetActive(false);
                TransformHelper.FindChildByName(transform, "Ad").gameObject.SetActive(false);
                transform.GetComponent<Button>().enabled = true;
                TransformHelper.FindChildByName(transform, "TittleText").gameObject.SetActive(true);
                break;
        }
    }

}
