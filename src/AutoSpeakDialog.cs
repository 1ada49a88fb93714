/*
 * Plays msgList one message at a time as a chain of timed steps. Each message sets the bubble
 * text, waits its delay, fades the CanvasGroup in over 0.2 seconds, stays for its showTime and
 * fades out; only then does the next message start, so the messages play in strict order. Nothing
 * plays when isBeginAnim is set and GameAnimationMgr.isSkip is true.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static TimeManager;

public class AutoSpeakDialog : MonoBehaviour
{
    public bool isBeginAnim;    //是否开场时展示
    /// <summary>
    /// 开场对话
    /// </summary>
    public List<MsgData> msgList = new List<MsgData>();
    void Start()
    {
        if (isBeginAnim == true&&GameAnimationMgr.isSkip == true) // 是开场动画，且当前跳过动画，无需展示
        {
            return;
        }
        //自动顺序播放msgList中的消息

        playOne(msgList,0);
    }



    //根据一个消息数据，展示对话
    void playOne(List<MsgData> data,int i)
    {
        // Ends the chain after the last message; an empty list plays nothing.
        if(i>= data.Count)
        {
            return;    
        }
        MsgData one = data[i];
        setDialogText(one.msg);
        //延时展示
        MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate
        {
            //淡入
            transform.GetComponent<CanvasGroup>().DOFade(1, 0.2F).onComplete = () =>
            {
                //隔多久后淡出自身
                MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(delegate
                {
                    transform.GetComponent<CanvasGroup>().DOFade(0, 0.2F).onComplete = () =>
                    {
                        playOne(data,i+1);
                    };


                },one.showTime);

            }

            ;
        },one.delay);
    }



    public void setDialogText(string content)
    {
        // The text sits at child 0 of child 0. The inner text box is rebuilt before its container,
        // so the container sizes itself around the new text in the same frame.
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text = content;
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetChild(0).GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetComponent<RectTransform>());
    }
}
