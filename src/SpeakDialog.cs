/*
 * Shows one message on demand. ShowMsg sets the bubble text, waits the message's delay, fades the
 * CanvasGroup in over 0.2 seconds, keeps it for showTime, fades out and then runs the caller's
 * callback. The int overload looks the message up in msgList.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SpeakDialog : MonoBehaviour
{
    /// <summary>
    /// 说话的消息
    /// </summary>
    public System.Collections.Generic.List<MsgData> msgList = new System.Collections.Generic.List<MsgData>();


    MsgData currMsgData;
    public void ShowMsg(MsgData one,UnityAction callback)
    {
        // Asking for the message that is already showing, compared by reference, is ignored.
        // currMsgData is cleared after fade-out so the same message can be shown again.
        if (currMsgData == one)
        {
            return;
        }
        currMsgData = one;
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
                        //淡出
                        transform.GetComponent<CanvasGroup>().DOFade(0, 0.2F).onComplete = () =>
                        {
                            currMsgData = null;
                            //淡出完成事件
                            callback?.Invoke();
                        };


                    }, one.showTime);

                };
            }, one.delay);
    }


    public void ShowMsg(int idx,UnityAction callback=null)
    {
        // idx must be a valid msgList index; List<T> throws otherwise.
        ShowMsg(msgList[idx],callback);
    }

    public void setDialogText(string content)
    {
        // Same rebuild order as AutoSpeakDialog: the text box first, then its container.
        transform.GetChild(0).GetChild(0).GetComponent<Text>().text =content ;
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetChild(0).GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(transform.GetChild(0).GetComponent<RectTransform>());
    }
}
