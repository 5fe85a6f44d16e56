/*
 * Keeps delayed actions under rising ids, starting at 1, and counts each one down by the time
 * given to Update. Once an action is due it runs, and it is either dropped or rearmed by its
 * delay. ScheduleAction returns the id that CancelAction takes.
 */
using System;
using System.Collections.Generic;

namespace JellyPhysics
{
    /// <summary>
    /// Runs actions after a delay, once or repeatedly; the start ticks it each frame.
    /// </summary>
    public class Scheduler : AbstractService, IScheduler
    {
        private class ScheduledAction
        {
            public Action Action;
            public float Delay;
            public bool Repeat;
            public float Remaining;
        }

        private readonly Dictionary<int, ScheduledAction> _actions = new Dictionary<int, ScheduledAction>();
        private int _lastActionID;

        public int ScheduleAction(Action action, float delaySeconds, bool repeat)
        {
            _lastActionID++;
            _actions[_lastActionID] = new ScheduledAction { Action = action, Delay = delaySeconds, Repeat = repeat, Remaining = delaySeconds };
            return _lastActionID;
        }

        public void CancelAction(int actionID)
        {
            _actions.Remove(actionID);
        }

        /// <summary>
        /// Runs each action that is due; an action may cancel or schedule others.
        /// </summary>
        public void Update(float deltaTime)
        {
            // Loops over a copy of the keys so actions can change the dictionary. An action
            // cancelled earlier in the same Update fails TryGetValue and is skipped. One added
            // during this Update waits for the next call.
            foreach (int actionID in new List<int>(_actions.Keys))
            {
                ScheduledAction scheduled;
                if (!_actions.TryGetValue(actionID, out scheduled))
                {
                    continue;
                }
                scheduled.Remaining -= deltaTime;
                if (scheduled.Remaining > 0)
                {
                    continue;
                }
                if (scheduled.Repeat)
                {
                    // Adds the delay rather than resetting, so overshoot carries over: with delay
                    // 1, remaining -0.25 becomes 0.75. It still runs at most once per Update,
                    // however many periods passed.
                    scheduled.Remaining += scheduled.Delay;
                }
                else
                {
                    _actions.Remove(actionID);
                }
                scheduled.Action();
            }
        }
    }
}
