using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Event bus keyed by EventId; an id may have many listeners.
/// </summary>
public class GameDataEvent : MonoSingleton<GameDataEvent>
{
    private Dictionary<EventId, List<UnityAction<string>>> listeners = new Dictionary<EventId, List<UnityAction<string>>>();

    public void AddEventListener(EventId id, UnityAction<string> listener)
    {
        List<UnityAction<string>> list;
        if (!listeners.TryGetValue(id, out list))
        {
            list = new List<UnityAction<string>>();
            listeners.Add(id, list);
        }
        list.Add(listener);
    }

    /// <summary>
    /// Removes every listener of id.
    /// </summary>
    public void RemoveEventListener(EventId id)
    {
        listeners.Remove(id);
    }

    public void RemoveEventListener(EventId id, UnityAction<string> listener)
    {
        List<UnityAction<string>> list;
        if (listeners.TryGetValue(id, out list))
        {
            list.Remove(listener);
        }
    }

    /// <summary>
    /// Calls the listeners of id in the order they were added. A listener added or removed by
    /// another one takes effect from the next dispatch.
    /// </summary>
    public void Dispatch(EventId id, string value = "")
    {
        List<UnityAction<string>> list;
        if (!listeners.TryGetValue(id, out list))
        {
            return;
        }
        foreach (UnityAction<string> listener in list.ToArray())
        {
            listener(value);
        }
    }
}
