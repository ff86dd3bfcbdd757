/*
 * Supplies the file name under which the identity-based base persister loads and writes UIBehavior
 * progress records.
 */
using BravoNor.Engine.Utilities;
using BravoNor.Identity;

namespace BravoNor.CopernicusEvents
{
    public class UIBehaviorProgressPersister : AbstractIdentityBasedPersister<UIBehaviorProgressPersistence>
    {
        protected override string GetFileName()
        {
            return "UIBehaviorProgress";
        }
    }

}
