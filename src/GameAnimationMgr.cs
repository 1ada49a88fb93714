/*
 * Plays a queue of Animator states one after another. PlayAnimation dequeues the next entry, makes
 * sure its clip carries start and end animation events, and plays it. The end event calls
 * PlayAnimationEnd, which runs the entry's callback and then calls PlayAnimation again until the
 * queue is empty. While a clip runs the level state is GamePlayingAnim, which makes scene items
 * ignore input. Start either plays the begin sequence or jumps to its end, depending on
 * isPlayBegin and the static isSkip.
 */
using DG.Tweening;
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class AnimationFinishEvent : UnityEvent<string>
{
}

[RequireComponent(typeof(Animator))]
[System.Serializable]
public class AnimationQueueData
{
    public string animationName = "Begin";
    public UnityAction callback;
    public UnityAction startCallBack;

    public AnimationQueueData(string animationName, UnityAction callback = null, UnityAction startCallBack = null)
    {
        this.animationName = animationName;
        this.callback = callback;
        this.startCallBack = startCallBack;
    }

    public AnimationQueueData(string animationName)
    {
        this.animationName = animationName;
        this.callback = null;
    }
}

public class GameAnimationMgr : SingletonMono<GameAnimationMgr>
{
    /// <summary>
    /// Static, so its value outlives this object. PlayAnimationEnd clears it after the begin
    /// sequence.
    /// </summary>
    public static bool isSkip = false;
    public Animator mAnimator;

    public AnimationQueueData beginAnimData2 = new AnimationQueueData("Begin");
    public AnimationQueueData skipAnimData = new AnimationQueueData("Begin");

    public Queue<AnimationQueueData> animationQueue = new Queue<AnimationQueueData>();
    [SerializeField]
    AnimationQueueData currentAnimData;

    [SerializeField]
    public AnimationFinishEvent animationFinishEvent;

    [SerializeField]
    public AnimationFinishEvent playAnimationStartEvent;

    [SerializeField]
    public AnimationFinishEvent playAnimationEndEvent;

    public bool isPlayBegin = false;

    public void OpenAnimator()
    {
        mAnimator.enabled = true;
    }

    public void CloseAnimator()
    {
        mAnimator.enabled = false;
    }

    void Start()
    {
        StaticConstVariable.baseLevelMgr.GameState = GameState.GameStart;
        mAnimator = GetComponent<Animator>();

        mAnimator.WriteDefaultValues();

        // Without the begin sequence, the buttons of the left/right window are enabled at once if
        // that window is showing.
        if (isPlayBegin && !isSkip)
        {
            AddQueue(beginAnimData2);
            PlayAnimation();
        }
        else
        {
            LeftRightWindow leftRight = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.LeftRightWindow);
            if (leftRight.IsVisible())
            {
                leftRight.canShowBtn = true;
                leftRight?.ButtonActive();
            } 
        }
        // Called in both branches, but it acts only when isPlayBegin and isSkip are both set.
        skipBeginAnimation();

    }

    void skipBeginAnimation()
    {
        if (isPlayBegin && isSkip)
        {
            AddQueue(skipAnimData);
            if (animationQueue.Count > 0)
            {
                var data = animationQueue.Dequeue();

                // Only the end event is added, because the clip starts at normalized time 1.
                // PlayAnimationStart is therefore called directly.
                AddAnimationEvent(mAnimator, data.animationName, EvnetPlace.End, "PlayAnimationEnd");

                currentAnimData = data;
                PlayAnimationStart();
                mAnimator.Play(data.animationName, 0, 1);

            }
        }
    }

    /// <summary>
    /// Finds the clip by name in the controller, with the last match winning, and adds an event at
    /// its start or end that calls eventFunction. For the two playback functions an existing event
    /// blocks a duplicate; any other function name is added again on every call.
    /// </summary>
    void AddAnimationEvent(Animator animator, string clipName, EvnetPlace eventPlace, string eventFunction)
    {
        var clips = animator.runtimeAnimatorController.animationClips;
        AnimationClip targetClip = null;
        foreach (var clip in clips)
        {
            if (clip.name == clipName)
            {
                targetClip = clip;
                Print.Log("clip===  " + clipName);
            }
        }
        if (eventFunction.Equals("PlayAnimationStart") || eventFunction.Equals("PlayAnimationEnd"))
        {
            foreach (var value in targetClip.events)
            {
                if (value.functionName.Equals(eventFunction))
                {
                    return;
                }
            }
        }
        AnimationEvent animationEvent = new AnimationEvent();
        animationEvent.functionName = eventFunction;
        if (eventPlace == EvnetPlace.Start)
        {
            animationEvent.time = 0f;
        }
        else if (eventPlace == EvnetPlace.End)
        {
            animationEvent.time = targetClip.length;
        }
        targetClip.AddEvent(animationEvent);

    }

    public void PlayAnimation()
    {

        if (animationQueue.Count > 0)
        {

            var data = animationQueue.Dequeue();

            AddAnimationEvent(mAnimator, data.animationName, EvnetPlace.Start, "PlayAnimationStart");

            AddAnimationEvent(mAnimator, data.animationName, EvnetPlace.End, "PlayAnimationEnd");

            currentAnimData = data;
            mAnimator.Play(data.animationName, -1, 0);
        }
    }

    void PlayAnimationStart()
    {
        Print.Log("PlayAnimationStart");
        StaticConstVariable.baseLevelMgr.GameState = GameState.GamePlayingAnim;
        if (isPlayBegin)
        {
            playAnimationStartEvent?.Invoke(currentAnimData.animationName);
        }
        currentAnimData.startCallBack?.Invoke();
    }

    /// <summary>
    /// Called by name from the end event. When the begin sequence is playing, it raises the end
    /// event and clears both begin flags, then it runs the entry's callback and starts the next
    /// entry.
    /// </summary>
    void PlayAnimationEnd()
    {
        Print.Log("PlayAnimationEnd");
        StaticConstVariable.baseLevelMgr.GameState = GameState.GameStart;
        if (isPlayBegin)
        {
            playAnimationEndEvent?.Invoke(currentAnimData.animationName);
            isPlayBegin = false;
            isSkip = false;
            LeftRightWindow leftRight = (LeftRightWindow)MonoSingleton<ModuleManager>.Instance.windowManager.GetWindow(WindowType.LeftRightWindow);
            if (leftRight.IsVisible())
            {
                leftRight.canShowBtn = true;
                leftRight?.ButtonActive();
            }

        }
        // Example: with two entries played in turn, the first clip's end still sees one queued and
        // skips the event, while the second clip's end sees none and fires it.
        if (animationQueue.Count == 0)
        {
            animationFinishEvent?.Invoke(currentAnimData.animationName);
        }
        currentAnimData.callback?.Invoke();
        PlayAnimation();
    }

    public void AddQueue(AnimationQueueData data)
    {
        animationQueue.Enqueue(data);
    }

    private void OnDestroy()
    {
        MonoSingleton<ModuleManager>.Instance.gameDataEvent.RemoveEventListener(EventId.PlayAnimation);
    }

}
