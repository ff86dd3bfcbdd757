using BravoNor.Engine.Data;

namespace BravoNor.Tutorial
{
    /// <summary>
    /// Abstract concept of a trigger in the game that defines when or why a certain tutorial is indicated.  Could be for feature unlock events,
    /// or any number of other reasons.
    /// </summary>
    public interface TutorialTrigger
    {
        /// <summary>
        /// Does this trigger indicate that a tutorial should show?  This call is stateful and
        /// shouldn't be called unless you're actually going to then trigger the tutorial
        /// based on the contract between Tutorial Trigger and the environment.
        /// </summary>
        bool ShouldTrigger();


        /// <summary>
        /// Given a particular tutorial trigger setup, how many times would you expect it to show
        /// before the trigger itself is no longer actionable.  (0 is infinite, nonzero number means expect it to trigger
        /// that number of times and then no more)
        /// </summary>
        int GetTriggerCount();

        /// <summary>
        /// Get the quest id associated with this feature tutorial.  Can be empty string if it isn't a feature unlock related tutorial.
        /// </summary>
        string GetFeatureUnlockQuestId();


        /// <summary>
        /// Get the path to the tutorial views themselves.
        /// </summary>
        string GetTutorialViewPath();


        /// <summary>
        /// Get a tutorial usertag if applicable.  Can be empty string if this is not a tutorial usertag related
        /// tutorial trigger.
        /// </summary>
        UserTag GetTutorialTag();

        /// <summary>
        /// Convenience checker for if this tutorial trigger should completely ignore all usertag checking so that
        /// we can easily repeat tutorial triggers.
        /// </summary>
        bool IsDebugIgnoreSeenTag();
    }
}
