/*
 * Picks how a command binding executes depending on the match type, using the PvP executable for
 * PvP matches and the default executable for all others.
 */
using BravoNor.Engine.Utilities;
using strange.extensions.command.api;

namespace BravoNor.Game
{
    public class BindConfigurationDecider
    {
        public IExecutable Decide(ICommandBinding binding, MatchType matchType)
        {
            if (matchType.IsPvp())
                return new PVPBindingExecutable(binding);

            return new DefaultBindingExecutable(binding);
        }
    }
}
