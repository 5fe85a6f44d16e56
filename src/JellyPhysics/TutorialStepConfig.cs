/*
 * One tutorial step; AssignStepIDs sets its ID to its list index.
 */
namespace JellyPhysics
{
    public class TutorialStepConfig
    {
        public int ID;
    }
}
