/*
 * Holds how long the AI may calculate before aborting, 2.5 seconds by default.
 */
namespace BravoNor.Core.Services.AI
{
    public class AiConfiguration
    {
        public float SecondsBeforeAbortingCalculation = 2.5f;

        public float GetSecondsBeforeAbortingCalculation()
        {
            return SecondsBeforeAbortingCalculation;
        }
    }
}
