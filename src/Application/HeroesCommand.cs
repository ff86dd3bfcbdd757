using BravoNor.Engine;
using strange.extensions.command.impl;

namespace BravoNor.Application
{
    /// <summary>
    /// Base of the game's commands: a strange command with the channel logger at hand.
    /// </summary>
    public abstract class HeroesCommand : Command
    {
        [Inject]
        public ChannelLogger CommandLogger { protected get; set; }
    }
}
