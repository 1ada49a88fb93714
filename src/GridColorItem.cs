/*
 * Shows the sprite and scale for one cell index from GridColor data, and index -1 hides the item.
 */
using UnityEngine;

public class GridColorItem : MonoBehaviour
{
    public int idx = -1;
    public SpriteRenderer sp;
    public Transform spt;
    public void init(int idx,GridColor.GridData gridData)
    {
        // The same index is skipped, and a hidden item ignores init, so -1 hides it for good.
        if(this.idx == idx&&idx!=-1)
        {
            return;
        }
        if (!gameObject.activeSelf)
        {
            return;
        }
        this.idx = idx;
        if (idx == -1)
        {
            gameObject.SetActive(false);
            return;
        }
        spt.localScale = gridData.scale;
        sp.sprite = gridData.sp;
    }
    void Start()
    {
    }
    void Update()
    {
    }
}
