/*
 * Asks the injected decider for a match-result executable and runs it with the injected match
 * result.
 */
using BravoNor.Application;
using BravoNor.Core.Utilities;

namespace BravoNor.Progression
{
    public class UpdateEloCommand : HeroesCommand
    {
        [Inject]
        public MatchResult Result { private get; set; }

        [Inject]
        public EloCommandDecider Decider { private get; set; }

        public override void Execute()
        {
            MatchResultExecutable executable = Decider.Decide();
            executable.Execute(Result);
        }
    }
}
