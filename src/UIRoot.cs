using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// UI queries for scene scripts.
/// </summary>
public static class UIRoot
{
    /// <summary>
    /// True when the pointer is over a UI object, so a tap there must not reach the scene items.
    /// </summary>
    public static bool CheckGuiRaycastObjects()
    {
        if (EventSystem.current == null)
        {
            return false;
        }
        PointerEventData eventData = new PointerEventData(EventSystem.current);
        eventData.position = Input.mousePosition;
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        return results.Count > 0;
    }
}
