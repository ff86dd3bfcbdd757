/*
 * Descriptor for playing CardId into LaneIndex. Both fields start at -1 and go back to -1 when
 * pooled, after the base resets PlayerId.
 */
using BravoNor.Engine;

namespace BravoNor.Core.AI.AiActions
{
    public class PlayCardAiActionDescriptor : AiActionDescriptor
    {
        public int CardId = -1;
        public int LaneIndex = -1;

        public override string ToDebugString()
        {
            return "PlayCard(player " + PlayerId + ", card " + CardId + ", lane " + LaneIndex + ")";
        }

        public override void HandleReturnToPool(InstanceManager instanceManager)
        {
            base.HandleReturnToPool(instanceManager);
            CardId = -1;
            LaneIndex = -1;
        }
    }
}
