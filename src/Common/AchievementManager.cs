using System.Collections.Generic;
using BravoNor.Engine;

namespace BravoNor.Common
{
    /// <summary>
    /// The platform's achievements. No platform achievement service runs here: unlocks are kept for
    /// this run, and no platform player is signed in to view them.
    /// </summary>
    public class AchievementManager
    {
        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        private readonly HashSet<Achievement> Unlocked = new HashSet<Achievement>();

        public virtual void Unlock(Achievement achievement)
        {
            if (Unlocked.Add(achievement))
            {
                ChannelLogger.LogDebug("ACHIEVEMENTS", "Unlocked achievement " + achievement);
            }
        }

        public virtual bool VerifyUserAuthenticated()
        {
            return false;
        }

        public virtual void ShowAchievementUi()
        {
            ChannelLogger.LogWarning("ACHIEVEMENTS", "No platform achievement service to show");
        }
    }
}
