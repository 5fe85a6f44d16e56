/*
 * Holds a tutorial's steps in order; AssignStepIDs sets each ID to its index, so IDs go stale if
 * the steps change afterwards.
 */
using System.Collections.Generic;

namespace JellyPhysics
{
    public class TutorialConfig
    {
        public List<TutorialStepConfig> Steps = new List<TutorialStepConfig>();

        /// <summary>
        /// Numbers the steps in order, from 0.
        /// </summary>
        public void AssignStepIDs()
        {
            for (int i = 0; i < Steps.Count; i++)
            {
                Steps[i].ID = i;
            }
        }
    }
}
