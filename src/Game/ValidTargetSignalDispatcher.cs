/*
 * Reports an entity as a valid target, dispatching the ally signal when source and target are
 * allies and the enemy signal otherwise. The target id is the signal payload; the source only
 * decides which signal fires.
 */
using BravoNor.Core.Utilities;
using BravoNor.Game;

namespace BravoNor.Game
{
    public class ValidTargetSignalDispatcher
    {
        [Inject] public EntityBecameValidEnemyTargetSignal EntityBecameValidEnemyTargetSignal { private get; set; }
        [Inject] public EntityBecameValidAllyTargetSignal EntityBecameValidAllyTargetSignal { private get; set; }
        [Inject] public EntityUtils EntityUtils { private get; set; }

        public virtual void SendValidTargetSignal(int sourceId, int targetId)
        {
            bool isAlly = EntityUtils.AreAllies(sourceId, targetId);

            if (isAlly)
            {
                EntityBecameValidAllyTargetSignal.Dispatch(targetId);
            }
            else
            {
                EntityBecameValidEnemyTargetSignal.Dispatch(targetId);
            }
        }
    }
}
