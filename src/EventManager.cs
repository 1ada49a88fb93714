/*
 * Runs queued actions one at a time, at most one every three seconds, from a coroutine that Awake
 * starts and that loops for the object's lifetime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoSingleton<EventManager>
{
    WaitForSeconds wait = new WaitForSeconds(3);

    Queue<System.Action> awaitHandle = new Queue<System.Action>();

    private void Awake()
    {
        StartCoroutine(Loop());
    }

    IEnumerator Loop()
    {
        while (true)
        {
            yield return wait;

            if (awaitHandle.Count > 0)
            {
                // A null entry is still dequeued and uses up that three-second slot.
                awaitHandle.Dequeue()?.Invoke();
            }
        }
    }

    public void AddEvent(System.Action action)
    {
        awaitHandle.Enqueue(action);
    }

    public void ClearEvent()
    {
        awaitHandle.Clear();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
