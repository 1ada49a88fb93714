/*
 * Moves a bar along its local x axis in proportion to a progress fraction. setVal sets the
 * position outright, and addVal shifts it and clamps it to 0..totalLen. The is* checks split the
 * fraction into three bands: left below 0.25, success from 0.25 to 0.7, and right above 0.7.
 */
using Michsky.UI.Hexart;
using UnityEngine;

public class TemperatureBar : MonoBehaviour
{
    public Transform bar;
    private float curr;

    public float totalLen = 8.5f;

    public float setVal(float progress)
    {
        curr = totalLen * progress;
        Print.Log("curr" + curr);
        bar.localPosition = new Vector2(curr, bar.localPosition.y);
        return curr;
    }

    public float addVal(float progress)
    {
        // Progress is relative, so 0.5 adds 4.25 with the default length and a negative value
        // moves the bar left.
        curr += totalLen * progress;
        if (curr > totalLen)
        {
            curr = totalLen;
        }
        else if (curr < 0)
        {
            curr = 0;
        }

        bar.localPosition = new Vector2(curr, bar.localPosition.y);
        return curr;
    }

    public bool isSuccess()
    {
        var progress = curr / totalLen;
        return progress >= 0.25 && progress <= 0.7;
    }

    public bool isRight()
    {
        var progress = curr / totalLen;
        return progress > 0.7;
    }

    public bool isLeft()
    {
        var progress = curr / totalLen;
        return progress < 0.25;
    }
}
