/*
 * Acts as a stroke endpoint for LineGame: nodes sharing idx form a pair, and canDraw is cleared
 * once they are connected. showCompleteEff pulses completeEff from scale 1 to 3 over 0.8 s while
 * fading it from the node's own colour, captured in Start, to transparent.
 */
using DG.Tweening;
using UnityEngine;

public class LineNode : MonoBehaviour
{
    public bool canDraw = true;
    public Material colorMaterial;
    public int idx = 0;//棍子上第几个连接点
    public SpriteRenderer completeEff;//连接成功之后的闪烁特效
    private Color color;
    private void Start()
    {
        color = GetComponent<SpriteRenderer>().color;//获取自身颜色
    }

    public void showCompleteEff()
    {
        completeEff.transform.localScale = Vector3.one;
        completeEff.transform.DOScale(new Vector3(3, 3, 1f),0.8f);//动画参数：动画对象、缩放后的值、时长
        Color faded = color;
        completeEff.color = color;
        faded.a = 0;
        completeEff.DOColor(faded, 0.8f);
    }
}
