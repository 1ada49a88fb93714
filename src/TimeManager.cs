using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Runs callbacks once after a delay in milliseconds of game time (scaled by Time.timeScale),
/// counted from the first frame that starts after the call. Due callbacks run in Update, each after
/// it has left the list, so a callback may schedule more or cancel the others; if one throws, the
/// rest run on the next frame.
/// </summary>
public class TimeManager : MonoSingleton<TimeManager>
{
    /// <summary>
    /// A callback that may carry its own delay, used when AddSchedule is given none.
    /// </summary>
    public class TaskEvent
    {
        public UnityAction callback;
        public long delay;

        public TaskEvent(UnityAction callback) : this(callback, 0)
        {
        }

        public TaskEvent(UnityAction callback, long delay)
        {
            this.callback = callback;
            this.delay = delay;
        }
    }

    private class Schedule
    {
        public int id;
        public UnityAction callback;
        public double remaining;
        public float addedTime;
        public bool removed;
    }

    private List<Schedule> schedules = new List<Schedule>();
    private int nextId = 1;

    /// <summary>
    /// A delay of 0 uses the task's own delay.
    /// </summary>
    public int AddSchedule(TaskEvent task, long delay = 0)
    {
        return Add(task.callback, delay != 0 ? delay : task.delay);
    }

    /// <summary>
    /// The last parameter does nothing: it is there so that a call such as
    /// AddSchedule(new(() => ...), 3000) picks the TaskEvent overload instead of being ambiguous.
    /// </summary>
    public int AddSchedule(UnityAction callback, long delay = 0, bool reserved = false)
    {
        return Add(callback, delay);
    }

    /// <summary>
    /// Cancels one pending callback; an unknown or finished id is ignored.
    /// </summary>
    public void Remove(int id)
    {
        for (int i = schedules.Count - 1; i >= 0; i--)
        {
            if (schedules[i].id == id)
            {
                schedules[i].removed = true;
                schedules.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Cancels every pending callback, including any still waiting to run this frame.
    /// </summary>
    public void RemoveEvent()
    {
        foreach (Schedule schedule in schedules)
        {
            schedule.removed = true;
        }
        schedules.Clear();
    }

    private int Add(UnityAction callback, long delay)
    {
        Schedule schedule = new Schedule();
        schedule.id = nextId++;
        schedule.callback = callback;
        schedule.remaining = delay;
        schedule.addedTime = Time.time;
        schedules.Add(schedule);
        return schedule.id;
    }

    private void Update()
    {
        double elapsed = Time.deltaTime * 1000.0;
        List<Schedule> due = new List<Schedule>();
        for (int i = 0; i < schedules.Count; i++)
        {
            Schedule schedule = schedules[i];
            // Added earlier in this frame: its time starts with the next frame.
            if (schedule.addedTime == Time.time)
            {
                continue;
            }
            schedule.remaining -= elapsed;
            if (schedule.remaining <= 0)
            {
                due.Add(schedule);
            }
        }
        // The longest overdue first; equal ones in the order they were added.
        due.Sort((a, b) => a.remaining != b.remaining ? a.remaining.CompareTo(b.remaining) : a.id.CompareTo(b.id));
        foreach (Schedule schedule in due)
        {
            // A callback that ran earlier in this loop may have cancelled this one.
            if (schedule.removed)
            {
                continue;
            }
            schedule.removed = true;
            schedules.Remove(schedule);
            schedule.callback?.Invoke();
        }
    }
}
