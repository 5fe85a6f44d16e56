using System;

namespace JellyPhysics
{
    public interface IScheduler
    {
        /// <summary>
        /// Returns the action's id, from 1: 0 means none.
        /// </summary>
        int ScheduleAction(Action action, float delaySeconds, bool repeat);

        /// <summary>
        /// An unknown id is ignored.
        /// </summary>
        void CancelAction(int actionID);
    }
}
