using BravoNor.Engine;

namespace BravoNor.Core.Services.AI
{
    /// <summary>
    /// The AI's settings for the side it plays; both sides think for at most 2.5 seconds.
    /// </summary>
    public class AiConfigurationFactory
    {
        private readonly AiConfiguration PlantsConfiguration = new AiConfiguration();
        private readonly AiConfiguration ZombiesConfiguration = new AiConfiguration();

        public AiConfiguration GetAiConfigurationForFaction(FactionType faction)
        {
            return faction == FactionType.Plants ? PlantsConfiguration : ZombiesConfiguration;
        }
    }
}
