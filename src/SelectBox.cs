/*
 * Runs a branching dialogue. Each button choice plays a chain of timed speech lines in speaker
 * bubbles, then slides up a two-button box for the next question. A click hides the box and plays
 * showData[(currIdx+1)*2] or the following slot. Each line waits its delay, fades in, stays for
 * showTime and fades out. It can then play an animation, and it either reports its game result or
 * moves to the next line. When a chain ends without a result, currIdx advances and the next
 * question appears. The playing field lets a newer chain cancel an older one.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
/// <summary>
/// One dialogue line: role indexes dialogList to pick the bubble, delay and showTime are passed to
/// the time manager, a non-empty anim is queued on GameAnimationMgr, and any gameResult other than
/// None ends the chain.
/// </summary>
[System.Serializable]
public class OnePoint
{
    public string msg;
    public long delay;
    public int role;//0是自己，1是老板
    public string anim;
    public GameResult gameResult;
    public long showTime = 2000;
}

public class SelectBox : MonoBehaviour
{
    public Text text1;
    public Text text2;

    public Button btn1;

    public Button btn2;

    /// <summary>
    /// Local y captured in Start; the box slides to initY+590 to show and initY-600 to hide.
    /// </summary>
    float initY;
    /// <summary>
    /// Index of the question on screen; -1 before the first one appears.
    /// </summary>
    int currIdx=-1;

    public List<string> msgList1 = new List<string>();
    public List<string> msgList2 = new List<string>();
    public List<GameObject> dialogList = new List<GameObject>();
    public List<OnePoint> s1_1 = new List<OnePoint>();
    public List<OnePoint> s2_1 = new List<OnePoint>();
    public List<OnePoint> s2_2 = new List<OnePoint>();
    public List<OnePoint> s3_1 = new List<OnePoint>();
    public List<OnePoint> s3_2 = new List<OnePoint>();
    public List<OnePoint> s4_1 = new List<OnePoint>();
    public List<OnePoint> s4_2 = new List<OnePoint>();
    public List<OnePoint> s5_1 = new List<OnePoint>();
    public List<OnePoint> s5_2 = new List<OnePoint>();
    public List<OnePoint> s6_1 = new List<OnePoint>();
    public List<OnePoint> s6_2 = new List<OnePoint>();
    public List<OnePoint> s7_1 = new List<OnePoint>();
    public List<OnePoint> s7_2 = new List<OnePoint>();
    public List<OnePoint> s8_1 = new List<OnePoint>();
    public List<OnePoint> s8_2 = new List<OnePoint>();
    /// <summary>
    /// Filled in Start as button-1/button-2 pairs. Slots 0 and 1 both hold s1_1, and the s4, s7 and
    /// s8 pairs are stored _2 first, so button 1 plays the _2 list there.
    /// </summary>
    List<List<OnePoint>> showData = new List<List<OnePoint>>();

    /// <summary>
    /// True while the box is hidden, blocking repeat clicks until the next ShowSelectBox.
    /// </summary>
    bool isSelect = false;
    /// <summary>
    /// The only chain allowed to advance; playOne drops callbacks belonging to any other list.
    /// </summary>
    List<OnePoint> playing;

    // Use this for initialization
    void Start()
    {
        initY = transform.localPosition.y;
        showData.Add(s1_1);//点击开始播放，不出现选择悬浮框
        showData.Add(s1_1);

        showData.Add(s2_1);
        showData.Add(s2_2);

        showData.Add(s3_1);
        showData.Add(s3_2);

        showData.Add(s4_2);
        showData.Add(s4_1);

        showData.Add(s5_1);
        showData.Add(s5_2);

        showData.Add(s6_1);
        showData.Add(s6_2);

        showData.Add(s7_2);
        showData.Add(s7_1);

        showData.Add(s8_2);
        showData.Add(s8_1);
    }

    /// <summary>
    /// Skips the current dialogue and opens the next question straight away; a chain still playing
    /// stops at its next line.
    /// </summary>
    public void playSkipShow()
    {
        playing = null;
        currIdx++;
        ShowSelectBox(currIdx);
    }

    public void playShow(int idx)
    {
        List<OnePoint> data = showData[idx];
        playing = data;
        playOne(data, 0);
    }

    void playOne(List<OnePoint> data,int i)
    {
        // Reference check, so the pending timer callbacks of a replaced or skipped chain stop
        // here.
        if (data != playing)
        {
            return;
        }
        if (i < data.Count)
        {
            OnePoint one = data[i];
            // role must be a valid index into dialogList.
            GameObject dialog = dialogList[one.role];
            setDialogText(dialog, one.msg);
            MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule( ()=>{
                dialog.GetComponent<CanvasGroup>().DOFade(1, 0.2f).onComplete = () =>
                {
                    MonoSingleton<ModuleManager>.Instance.timeManager.AddSchedule(() =>
                    {
                        dialog.GetComponent<CanvasGroup>().DOFade(0, 0.2f).onComplete = () =>
                        {
                            // anim must not be null; an empty string means no animation.
                            if (!one.anim.Equals(""))
                            {
                                SingletonMono<GameAnimationMgr>.Instance.OpenAnimator();
                                SingletonMono<GameAnimationMgr>.Instance.AddQueue(new AnimationQueueData(one.anim, (
                                    () =>
                                    {
                                        if (one.gameResult != GameResult.None)
                                        {
                                            StaticConstVariable.baseLevelMgr.GameResultAction(one.gameResult);
                                        }
                                        else
                                        {
                                            // Advances the captured index and continues with the
                                            // next line through the same timed sequence.
                                            playOne(data, ++i);
                                        }
                                    }), null));
                                SingletonMono<GameAnimationMgr>.Instance.PlayAnimation();
                            }
                            else
                            {
                                if (one.gameResult != GameResult.None)
                                {
                                    StaticConstVariable.baseLevelMgr.GameResultAction(one.gameResult);
                                }
                                else
                                {
                                    playOne(data, ++i);
                                }
                            }
                        };
                    }, one.showTime);
                };
               
            }, one.delay);
        }
        else
        {
            // The chain ended without a result, so the next question opens. An empty list reaches
            // this branch at once.
            currIdx++;
            ShowSelectBox(currIdx);
        }
    }

    public void setDialogText(GameObject dialog,string content)
    {
        // Expects the Text two levels below the dialog's first child. The inner layout is rebuilt
        // before the outer one so the bubble fits the new text in this frame.
        dialog.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = content;
        LayoutRebuilder.ForceRebuildLayoutImmediate(dialog.transform.GetChild(0).GetChild(0).GetComponent<RectTransform>());
        LayoutRebuilder.ForceRebuildLayoutImmediate(dialog.transform.GetChild(0).GetComponent<RectTransform>());
    }

    public void ShowSelectBox(int idx)
    {
        isSelect = false;
        btn1.interactable = true;
        btn2.interactable = true;
        transform.DOLocalMoveY(initY + 590, 0.5f);
        // idx must be below the counts of msgList1 and msgList2, otherwise this throws.
        text1.text = msgList1[idx];
        text2.text = msgList2[idx];
    }

    public void HideSelectBox()
    {
        isSelect = true;
        btn1.interactable = false;
        btn2.interactable = false;
        transform.DOLocalMoveY(initY - 600, 0.5f);
    }

    public void OnClickSelectBtn1()
    {
        if (isSelect)
        {
            return;
        }
        HideSelectBox();
        
        // For example, while currIdx is -1, button 1 plays showData[0] and button 2 plays
        // showData[1].
        playShow((currIdx+1) * 2);
    }
    public void OnClickSelectBtn2()
    {
        if (isSelect)
        {
            return;
        }
        HideSelectBox();
        
        playShow((currIdx + 1) * 2+1);
    }
}
