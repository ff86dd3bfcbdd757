using BravoNor.Application;
using LanroNix.DraperClient;

namespace BravoNor.Draper
{
    /// <summary>
    /// Start-up command that puts the ad SDK behind the service holder, which until then answers
    /// through the null service.
    /// </summary>
    public class InitializeDraperCommand : TimedCommand
    {
        [Inject]
        public DraperServiceHolder DraperServiceHolder { private get; set; }

        [Inject]
        public DraperBase DraperBase { private get; set; }

        protected override void OnExecute()
        {
            DraperServiceHolder.DraperService = new DraperBaseWrapper { DraperBase = DraperBase };
        }
    }
}
