/*
 * Shows one fixed level button in its current state and remembers that state for the click
 * handler.
 */
using UnityEngine;
using UnityEngine.UI;
using Helper;

public class SelectLevelSpringItem : MonoBehaviour
{
    public LevelType levelType = LevelType.Unlock;
    public Color greyColor;
    /// <summary>
    /// Stores the state, then sets the LockIcon and AdIcon children, whether the button is
    /// clickable, and the Image tint. Unlock is white and clickable. Lock shows only the lock, is
    /// not clickable and keeps its tint. WatchTv shows both icons, uses greyColor and stays
    /// clickable. Other states are stored with no visual change.
    /// </summary>
    public void UPdateLevelType(LevelType levelType)
    {
        this.levelType = levelType;
        switch (levelType)
        {
            case LevelType.Unlock:
                TransformHelper.FindChildByName(this.transform, "LockIcon").gameObject.SetActive(false);
                TransformHelper.FindChildByName(this.transform, "AdIcon").gameObject.SetActive(false);
                GetComponent<Button>().interactable = true;
                transform.GetComponent<Image>().color = Color.white;
                break;
            case LevelType.Lock:
                TransformHelper.FindChildByName(this.transform, "LockIcon").gameObject.SetActive(true);
                TransformHelper.FindChildByName(this.transform, "AdIcon").gameObject.SetActive(false);
                GetComponent<Button>().interactable = false;
                break;
            case LevelType.WatchTv:
                TransformHelper.FindChildByName(this.transform, "LockIcon").gameObject.SetActive(true);
                TransformHelper.FindChildByName(this.transform, "AdIcon").gameObject.SetActive(true);
                transform.GetComponent<Image>().color = greyColor;
                GetComponent<Button>().interactable = true;
                break;

            default:
                break;
        }
    }
}
