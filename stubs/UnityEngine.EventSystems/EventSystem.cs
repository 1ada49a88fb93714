// Stand-in for UnityEngine.EventSystems: pointer and drag handlers, event data and an EventSystem that takes the
// host's taps and drags. There is no layout or raycasting, so the UI object under the pointer is the one the host
// names. Not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton
        {
            Left,
            Right,
            Middle
        }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public Vector2 position { get; set; }
        public Vector2 delta { get; set; }
        public Vector2 pressPosition { get; set; }
        public GameObject pointerDrag { get; set; }
        public InputButton button { get; set; }
        public Camera enterEventCamera => Camera.main;
    }

    public struct RaycastResult
    {
        public GameObject gameObject { get; set; }
    }

    public class EventSystem
    {
        private static readonly Queue<GameObject> taps = new Queue<GameObject>();
        private static GameObject over;

        static EventSystem()
        {
            Engine.Resetting += () =>
            {
                taps.Clear();
                over = null;
            };
            Engine.FrameStarting += DeliverTap;
            Engine.FrameEnded += () => over = null;
        }

        protected EventSystem()
        {
        }

        public static EventSystem current { get; } = new EventSystem();

        // The UI object under the pointer and its parents, nearest first.
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            if (over == null)
            {
                return;
            }
            for (Transform t = over.transform; t != null; t = t.parent)
            {
                raycastResults.Add(new RaycastResult { gameObject = t.gameObject });
            }
        }

        // Host: the pointer is over `target` for the next frame, which starts with a press, release and click on
        // it. Returns whether something there takes the click (a pointer handler, or an interactable Button/Toggle).
        public static bool Tap(GameObject target)
        {
            if (!Reachable(target))
            {
                return false;
            }
            taps.Enqueue(target);
            return Receivers<IPointerDownHandler>(target).Count > 0 || Receivers<IPointerUpHandler>(target).Count > 0
                || Receivers<IPointerClickHandler>(target).Exists(h => !(h is UI.Selectable s) || s.IsInteractable());
        }

        // Host: drags `target` (or its nearest parent with a drag handler) from one screen point to another at once,
        // with the pointer and Input's mouse position following. Returns whether a drag handler was found.
        public static bool Drag(GameObject target, Vector2 fromScreen, Vector2 toScreen, int steps = 5)
        {
            if (!Reachable(target))
            {
                return false;
            }
            List<IDragHandler> draggers = Receivers<IDragHandler>(target);
            if (draggers.Count == 0)
            {
                return false;
            }
            GameObject dragged = ((Component)draggers[0]).gameObject;
            PointerEventData data = new PointerEventData(current) { position = fromScreen, pressPosition = fromScreen, pointerDrag = dragged };
            over = target;
            Input.SetMousePosition(fromScreen);
            foreach (IBeginDragHandler h in On<IBeginDragHandler>(dragged))
            {
                Safely(() => h.OnBeginDrag(data));
            }
            for (int i = 1; i <= steps; i++)
            {
                Vector2 next = Vector2.Lerp(fromScreen, toScreen, (float)i / steps);
                data.delta = next - data.position;
                data.position = next;
                Input.SetMousePosition(next);
                foreach (IDragHandler h in On<IDragHandler>(dragged))
                {
                    Safely(() => h.OnDrag(data));
                }
            }
            data.position = toScreen;
            Input.SetMousePosition(toScreen);
            foreach (IEndDragHandler h in On<IEndDragHandler>(dragged))
            {
                Safely(() => h.OnEndDrag(data));
            }
            over = null;
            return true;
        }

        private static void DeliverTap()
        {
            if (taps.Count == 0)
            {
                return;
            }
            GameObject target = taps.Dequeue();
            if (!Reachable(target))
            {
                return;
            }
            over = target;
            Vector2 at = Input.mousePosition;
            PointerEventData data = new PointerEventData(current) { position = at, pressPosition = at };
            foreach (IPointerDownHandler h in Receivers<IPointerDownHandler>(target))
            {
                Safely(() => h.OnPointerDown(data));
            }
            foreach (IPointerUpHandler h in Receivers<IPointerUpHandler>(target))
            {
                Safely(() => h.OnPointerUp(data));
            }
            foreach (IPointerClickHandler h in Receivers<IPointerClickHandler>(target))
            {
                Safely(() => h.OnPointerClick(data));
            }
        }

        // A handler's exception is logged and the event goes on, as Unity's event system does.
        private static void Safely(Action handler)
        {
            try
            {
                handler();
            }
            catch (Exception e)
            {
                Engine.Report(e);
            }
        }

        // Active, and not under a CanvasGroup that lets rays through.
        private static bool Reachable(GameObject target)
        {
            if (target == null || !target.activeInHierarchy)
            {
                return false;
            }
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                CanvasGroup group = t.GetComponent<CanvasGroup>();
                if (group != null && !group.blocksRaycasts)
                {
                    return false;
                }
            }
            return true;
        }

        // The handlers on the nearest object, from `target` up, that has any.
        private static List<T> Receivers<T>(GameObject target) where T : class, IEventSystemHandler
        {
            for (Transform t = target.transform; t != null; t = t.parent)
            {
                List<T> found = On<T>(t.gameObject);
                if (found.Count > 0)
                {
                    return found;
                }
            }
            return new List<T>();
        }

        // The active and enabled handlers on one object.
        private static List<T> On<T>(GameObject go) where T : class, IEventSystemHandler
        {
            List<T> found = new List<T>();
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled))
                {
                    found.Add(handler);
                }
            }
            return found;
        }
    }
}
