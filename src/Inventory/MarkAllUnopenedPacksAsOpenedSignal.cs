/*
 * Pairs a payload-free signal with a command that, when run, asks UnopenedPacksService to mark
 * every unopened pack as opened; neither holds state.
 */
using BravoNor.Application;
using BravoNor.Purchasing;
using strange.extensions.signal.impl;

namespace BravoNor.Inventory
{
    public class MarkAllUnopenedPacksAsOpenedSignal : Signal
    {
    }

    public class MarkAllUnopenedPacksAsOpenedCommand : HeroesCommand
    {
        [Inject] public UnopenedPacksService UnopenedPacksService { private get; set; }

        public override void Execute()
        {
            UnopenedPacksService.MarkAllPacksAsOpened();
        }
    }
}
