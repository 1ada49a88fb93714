// Stand-in for UnityEngine's legacy Input (mouse and touches): the host sets the pointer and buttons, or touches,
// between frames and the game reads them during the next frame. Not the real engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        private const int ButtonCount = 3;
        private static readonly bool[] held = new bool[ButtonCount];
        private static readonly bool[] down = new bool[ButtonCount];
        private static readonly bool[] up = new bool[ButtonCount];
        private static readonly List<(int button, bool press)> pending = new List<(int, bool)>();
        private static Touch[] current = new Touch[0];
        private static Touch[] pendingTouches;

        static Input()
        {
            Engine.FrameStarting += Latch;
            Engine.FrameEnded += ClearOneFrameFlags;
            Engine.Resetting += Clear;
        }

        public static Vector3 mousePosition { get; private set; }

        public static int touchCount => current.Length;

        public static Touch[] touches => (Touch[])current.Clone();

        public static Touch GetTouch(int index) => current[index];

        public static bool GetMouseButton(int button) => held[button];

        public static bool GetMouseButtonDown(int button) => down[button];

        public static bool GetMouseButtonUp(int button) => up[button];

        // Host API: what the player does before the next frame.
        public static void SetMousePosition(Vector3 screen) => mousePosition = screen;

        public static void PressMouse(int button = 0) => pending.Add((button, true));

        public static void ReleaseMouse(int button = 0) => pending.Add((button, false));

        // The given touches are seen as given in the next frame; later frames see them held still
        // (Stationary, no delta) until the host sets others. Ended and Canceled touches last one frame.
        public static void SetTouches(params Touch[] touches) => pendingTouches = touches ?? new Touch[0];

        private static void Latch()
        {
            // One press and one release per button per frame; a second change of the same button waits a frame.
            var later = new List<(int, bool)>();
            var changed = new bool[ButtonCount];
            foreach (var (button, press) in pending)
            {
                if (changed[button] || held[button] == press)
                {
                    if (changed[button])
                    {
                        later.Add((button, press));
                    }
                    continue;
                }
                changed[button] = true;
                held[button] = press;
                down[button] = press;
                up[button] = !press;
            }
            pending.Clear();
            pending.AddRange(later);

            if (pendingTouches != null)
            {
                current = pendingTouches;
                pendingTouches = null;
                return;
            }
            var kept = new List<Touch>();
            foreach (Touch t in current)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    continue;
                }
                Touch still = t;
                still.phase = TouchPhase.Stationary;
                still.deltaPosition = Vector2.zero;
                kept.Add(still);
            }
            current = kept.ToArray();
        }

        private static void ClearOneFrameFlags()
        {
            System.Array.Clear(down, 0, ButtonCount);
            System.Array.Clear(up, 0, ButtonCount);
        }

        private static void Clear()
        {
            ClearOneFrameFlags();
            System.Array.Clear(held, 0, ButtonCount);
            pending.Clear();
            current = new Touch[0];
            pendingTouches = null;
            mousePosition = Vector3.zero;
        }
    }
}
