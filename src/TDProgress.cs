/*
 * Drives a bar by setting its x scale directly to current, so a full bar has scale total (8.5 by
 * default), not 1. addProgress clamps to 0..total, UPdateProgress clamps only the top, and
 * setProgress writes the value unclamped. Start applies the initial value through
 * UPdateProgress(0).
 */
using UnityEngine;
using UnityEngine.UI;

public class TDProgress : MonoBehaviour
{
    public float current;
    public float total=8.5f;
    public Transform bar;
    public Text text;

    private void Start()
    {
        UPdateProgress(0);
    }
    public void setProgress(float progress)
    {
        current = progress;
        bar.localScale = new Vector3(current, 1, 1);
    }
    public void addProgress(float progress)
    {
        current += progress;
        if (current >= total) 
        {
            current = total;
        }
        else if(current < 0)
        {
            current = 0;
        }
        bar.localScale = new Vector3(current, 1, 1);
    }

    public void UPdateProgress(float progress)
    {
        current += progress;
        if (current >= total)
        {
            current = total;
        }
        bar.localScale= new Vector3(current, 1, 1);
    }

    public float getProgress()
    {
        return current;
    }
    public bool isFull()
    {
        return current >= total;
    }

    public bool isZero()
    {
        return current <= 0;
    }
}
