using BravoNor.Engine;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>
    /// A command whose run, from Execute until it releases or fails, is timed and logged on the
    /// COMMANDS channel. Subclasses do their work in OnExecute.
    /// </summary>
    public abstract class TimedCommand : HeroesCommand
    {
        private float StartTime;
        private bool TimeLogged;

        public sealed override void Execute()
        {
            StartTime = Time.realtimeSinceStartup;
            OnExecute();
            if (!retain)
            {
                LogTime("finished");
            }
        }

        protected abstract void OnExecute();

        public override void Release()
        {
            LogTime("finished");
            base.Release();
        }

        public override void Fail()
        {
            LogTime("failed");
            base.Fail();
        }

        private void LogTime(string outcome)
        {
            if (TimeLogged)
            {
                return;
            }
            TimeLogged = true;
            float seconds = Time.realtimeSinceStartup - StartTime;
            CommandLogger.LogDebug(LogChannels.COMMANDS, () => string.Format("{0} {1} after {2:F3} s", GetType().Name, outcome, seconds));
        }
    }
}
