using BravoNor.Engine;
using BravoNor.Multiplayer.Config;

namespace BravoNor.Common
{
    /// <summary>
    /// Debug builds' crash report for the team channel. There is no channel to post to here, so
    /// the report is written to the log instead.
    /// </summary>
    public class SlackCrashPoster : CrashPoster
    {
        [Inject]
        public BuildInfoProvider BuildInfoProvider { private get; set; }

        [Inject]
        public ChannelLogger ChannelLogger { private get; set; }

        protected override void Post(string message, string stackTrace)
        {
            ChannelLogger.LogWarning("CRASH", $"Crash report, build {BuildInfoProvider.GetBuildVersion()} (not posted, logged only): {message}\n{stackTrace}");
        }
    }
}
