/*
 * Shows a value between 0 and total along X or Y, driven either by an absolute amount
 * (UPdateProgress) or by a fraction (UpdateProgressByPercent); each method keeps current and
 * currentPercent in step. Without a Mask, the front sprite's size is set to current, which takes
 * effect only in sliced or tiled draw mode. With a Mask, the mask's scale is set to the fraction
 * current / total.
 */
using UnityEngine;
using UnityEngine.UI;

public class TwoDProgress : MonoBehaviour
{
    public float current;
    public float total = 8.5f;

    public SpriteRenderer spriteRendererBG;
    public SpriteRenderer spriteRendererFront;

    public Text text;

    public TwoDProgressDirection TwoDProgressDirection;
    public Transform Mask;
    public float currentPercent;
    private void Start()
    {
        // Both calls add zero, so they only draw the starting state.
        UPdateProgress(0);
        UpdateProgressByPercent(0);
    }
    public void UPdateProgress(float progress)
    {
        current += progress;

        if (current >= total)
        {
            current = total;
        }

        if (current <= 0)
        {
            current = 0;
        }

        if(Mask == null)
        {
            if (TwoDProgressDirection == TwoDProgressDirection.X)
            {
                spriteRendererFront.size = new Vector2(current, spriteRendererFront.size.y);
            }
            else
            {
                spriteRendererFront.size = new Vector2(spriteRendererFront.size.x, current);
            }
        }
        else
        {
            if (TwoDProgressDirection == TwoDProgressDirection.X)
            {
                Mask.transform.localScale = new Vector3(GetCurrentPercen, 1, 1);
            }
            else
            {
                Mask.transform.localScale = new Vector3(1, GetCurrentPercen, 1);
            }
        }
       

        // Resynced last, so isFull and isEmpty see the same state through both measures.
        currentPercent = GetCurrentPercen;
    }

    public void UpdateProgressByPercent(float percent)
    {
        currentPercent += percent;

        if (currentPercent >= 1)
        {
            currentPercent = 1;
        }

        if (currentPercent <= 0)
        {
            currentPercent = 0;
        }

        // Example: total 8.5 with currentPercent 0.5 gives current 4.25, shown as a front size of
        // 4.25 or a mask scale of 0.5.
        current = currentPercent * total;

        if (Mask == null)
        {
            if (TwoDProgressDirection == TwoDProgressDirection.X)
            {
                spriteRendererFront.size = new Vector2(current, spriteRendererFront.size.y);
            }
            else
            {
                spriteRendererFront.size = new Vector2(spriteRendererFront.size.x, currentPercent * total);
            }
        }
        else
        {
            if (TwoDProgressDirection == TwoDProgressDirection.X)
            {
                Mask.transform.localScale = new Vector3(GetCurrentPercen, 1, 1);
            }
            else
            {
                Mask.transform.localScale = new Vector3(1, GetCurrentPercen, 1);
            }
        }
    }

    public bool isFull
    {
        get
        {
            return current >= total || currentPercent >= 1;
        }
    }

    /// <summary>
    /// Requires a non-zero total, since both the Mask scale and currentPercent come from this
    /// ratio.
    /// </summary>
    public float GetCurrentPercen
    {
        get
        {
            return current / total;
        }
    }

    public bool isEmpty
    {
        get
        {
            return current <= 0 || currentPercent <= 0;
        }
    }
}
