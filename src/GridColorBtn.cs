/*
 * Sets up one grid button from GridColor data, storing its type, cell index and row; an index of
 * -1 hides the button and clears its sprite instead.
 */
using UnityEngine;

//格子按钮
public class GridColorBtn : MonoBehaviour
{
    public SpriteRenderer sp;
    public Transform spt;
    //对应格子索引
    public int idx;
    //第几行
    public int offset;
    public GridColor.GridBtnType type;

    //初始化ui效果
    public void init(GridColor.GridBtnType type, int idx, int offset, GridColor.GridData gridData)
    {
        this.type = type;
        this.idx = idx;
        this.offset = offset;
        if(idx == -1){
            gameObject.SetActive(false);
            sp.sprite = null;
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
