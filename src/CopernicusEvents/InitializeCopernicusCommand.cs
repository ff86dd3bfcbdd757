/*
 * Wires CopernicusClient and HeroesCopernicusComponent to each other. The client is initialized
 * with the component, then the component is given the client. InitializeCopernicusSignal is a
 * parameterless signal declared alongside.
 */
using BravoNor.Application;
using BravoNor.Common;

namespace BravoNor.CopernicusEvents
{
	public class InitializeCopernicusSignal : strange.extensions.signal.impl.Signal {}

	public class InitializeCopernicusCommand : TimedCommand
	{
		[Inject]
		public HeroesCopernicusComponent HeroesCopernicusComponent { private get; set; }

        [Inject]
        public CopernicusClient CopernicusClient { private get; set; }

		protected override void OnExecute()
		{
            CopernicusClient.Initialize(this.HeroesCopernicusComponent);
            this.HeroesCopernicusComponent.SetCopernicusClient(CopernicusClient);
		}
	}
}
