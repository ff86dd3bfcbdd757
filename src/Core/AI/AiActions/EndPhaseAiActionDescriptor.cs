/*
 * Descriptor for ending the player's phase; it carries only the player id.
 */
namespace BravoNor.Core.AI.AiActions
{
    public class EndPhaseAiActionDescriptor : AiActionDescriptor
    {
        public override string ToDebugString()
        {
            return "EndPhase(player " + PlayerId + ")";
        }
    }
}
