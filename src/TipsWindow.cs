/*
 * A resident toast window that shows queued messages one at a time. Init only appends the text to
 * a list. A coroutine started in Awake on monoMgr polls that list every 0.4 seconds, takes the
 * oldest message, brings the window to the front, and spawns a pooled copy of the Item template.
 * The animation manager fades that copy, and its completion callback returns it to the pool.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Helper;

public class TipsWindow : BaseWindow
{
    const string key = "TipsWindow";

    /// <summary>
    /// One WaitForSeconds instance is reused on every pass of the loop instead of being allocated
    /// each time.
    /// </summary>
    WaitForSeconds wait = new WaitForSeconds(0.4f);
    List<string> queue = new List<string>();
    public TipsWindow()
    {
        this.selfType = WindowType.TipsWindow;
        this.scenesType = ScenesType.Tips;
        this.resident = true;
        this.resName = "TipsWindow/TipsWindow";
    }

    public override void Update(float deltaTime)
    {
        base.Update(deltaTime);
    }

    protected override void Awake()
    {
        base.Awake();
        // The coroutine runs on monoMgr, so its lifetime follows that object rather than this
        // window.
        ModuleManager.Instance.monoMgr.StartCoroutine(Loop());
    }
    IEnumerator Loop()
    {
        while (true)
        {
            // At most one message leaves the queue per pass, so tips appear at least 0.4 seconds
            // apart; the loop never exits.
            if (queue.Count > 0)
            {
                Print.Log("queue.Count  " + queue.Count);
                // Moving the window to the last sibling draws the tips above the other UI under
                // the same parent.
                this.transform.SetAsLastSibling();
                string content = queue[0];
                queue.RemoveAt(0);
                GameObject item = this.transform.FindChildByName("Item").gameObject;
                GameObject tip = ModuleManager.Instance.poolManager.CreateObject(key, item, this.transform);
                tip.transform.FindChildByName("ContentText").GetComponent<Text>().text = content;
                // Alpha is reset to 1 because a pooled object may come back still faded from an
                // earlier tip.
                tip.GetComponent<CanvasGroup>().alpha = 1;
                ModuleManager.Instance.animationManager.TipsDisable(tip.GetComponent<CanvasGroup>(), () =>
                {
                    ModuleManager.Instance.poolManager.CollectObject(tip, this.transform);
                });
            }
            yield return wait;

        }

    }
    protected override void OnAddListener()
    {
        base.OnAddListener();
    }

    protected override void OnDisable()
    {
        base.OnDisable();
    }

    protected override void OnEnable()
    {
        base.OnEnable();
    }

    protected override void OnRemoveListener()
    {
        base.OnRemoveListener();
    }

    protected override void RegisterUIEvent()
    {
        base.RegisterUIEvent();
    }
    public void Init(string content)
    {

        // Messages are shown first in, first out, and duplicates are kept.
        queue.Add(content);

    }
}
