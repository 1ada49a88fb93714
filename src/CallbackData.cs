/*
 * Describes one reaction an equipment item can have: which target object it applies to, which
 * animation clips to queue, which game result to report, and the Inspector-assigned UnityEvents
 * fired along the way. The UnityEvent subclasses give these generic event signatures concrete
 * types that Unity can serialize and show in the Inspector.
 */
using System.Collections.Generic;
using UnityEngine;



[System.Serializable]
public class PlayAnimationEndEvent2 : UnityEngine.Events.UnityEvent<string, RaycastHit2D, EquiptNode>
{

}

[System.Serializable]
public class FinishEvent2 : UnityEngine.Events.UnityEvent<RaycastHit2D, EquiptNode>
{

}


[System.Serializable]
public class OnclikEvent2 : UnityEngine.Events.UnityEvent<UiEquiptNode, EquiptNode>
{

}


[System.Serializable]
public class CallbackData
{
    /// <summary>
    /// Compared with the name of the GameObject hit by a drop raycast, to pick this entry.
    /// </summary>
    public string targetName = "";
    public List<string> animationClipName;
    public GameResult gameResult;  //如果gameresult有值，动画将不会继续往下行走

    /// <summary>
    /// 动画事件，先播放动画，当动画播放完后，执行该事件，等事件执行完后，才执行finishEvent
    /// </summary>
    public PlayAnimationEndEvent2 playAnimationEndEvent;
    /// <summary>
    /// 点击事件，进入背包之后点击 当前装备，执行的事件，若设置的EquiptNode.InBagOnStart则会首先把initPosition放进背包，然后执行点击事件
    /// 若本身是点击的类型，若ui点击的话，先执行点击事件，若完成任务，则直接执行timgger事件，然后执行点击过渡动画，执行完后会自动执行结束事件
    /// </summary>
    public OnclikEvent2 onclikEvent;
    /// <summary>
    /// 结束事件，会在任务成功后执行，无游戏动画就直接执行该事件了，否则执行完动画，在执行该事件
    /// </summary>
    public FinishEvent2 finishEvent;
    /// <summary>
    /// 触发事件，只要完成任务就会在最先执行该任务
    /// </summary>
    public FinishEvent2 triggerEvent;
    /// <summary>
    /// 播放动画前的开始事件
    /// </summary>
    public PlayAnimationEndEvent2 playAnimationStartEvent;
}
