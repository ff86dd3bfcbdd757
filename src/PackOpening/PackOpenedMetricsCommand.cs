/*
 * Reports an opened pack to the game currency metrics as one pack spent, via the currency event
 * signal, with the pack's type id as the subtype.
 */
using BravoNor.Application;
using BravoNor.CopernicusEvents;
using BravoNor.Engine.Data;

namespace BravoNor.PackOpening
{
    /// <summary>
    /// Reports an opened pack as one pack spent.
    /// </summary>
    public class PackOpenedMetricsCommand : HeroesCommand
    {
        [Inject]
        public UnopenedBoosterPack Pack { private get; set; }
        [Inject]
        public SendCopernicusGameCurrencyEventSignal SendCopernicusGameCurrencyEventSignal { private get; set; }

        public override void Execute()
        {
            // Amount is -1 because opening removes one pack of that type.
            SendCopernicusGameCurrencyEventSignal.Dispatch(new CopernicusGameCurrencyEvent
            {
                Source = CopernicusGameCurrencySource.OpenedPack,
                Type = CopernicusGameCurrencyType.Pack,
                SubType = Pack.PackTypeId,
                Amount = -1
            });
        }
    }
}
