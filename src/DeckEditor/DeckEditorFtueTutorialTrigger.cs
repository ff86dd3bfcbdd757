/*
 * A tutorial trigger that always fires, reports a trigger count of 0 and no unlock quest, is
 * tagged as the deck builder FTUE, and returns the view path given to its constructor.
 */
using BravoNor.Engine.Data;
using BravoNor.Tutorial;

namespace BravoNor.DeckEditor
{
    public class DeckEditorFtueTutorialTrigger : TutorialTrigger
    {
        private readonly string TutorialViewPath;

        public DeckEditorFtueTutorialTrigger(string tutorialViewPath)
        {
            TutorialViewPath = tutorialViewPath;
        }

        public string GetTutorialViewPath()
        {
            return TutorialViewPath;
        }

        public bool ShouldTrigger()
        {
            return true;
        }

        public int GetTriggerCount()
        {
            return 0;
        }

        public string GetFeatureUnlockQuestId()
        {
            return string.Empty;
        }

        /// <summary>
        /// This tag is the one value here tied to the deck builder FTUE; the other answers are
        /// fixed constants.
        /// </summary>
        public UserTag GetTutorialTag()
        {
            return UserTag.Tutorial_DeckBuilderFtue;
        }

        public bool IsDebugIgnoreSeenTag()
        {
            return false;
        }
    }
}
