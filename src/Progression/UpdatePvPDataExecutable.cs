/*
 * Passes a match result to PvpResultUpdaterDecider and runs the executable it returns, so PvP data
 * updates follow the decider's mapping.
 */
using BravoNor.Core.Utilities;
using BravoNor.Engine.Utilities;
using BravoNor.PVP;

namespace BravoNor.Progression
{
    public class UpdatePvPDataExecutable : MatchResultExecutable
    {
        [Inject]
        public PvpResultUpdaterDecider PvpResultUpdaterDecider { private get; set; }

        public void Execute(MatchResult result)
        {
            IExecutable executable = PvpResultUpdaterDecider.Decide(result);
            executable.Execute();
        }
    }
}
