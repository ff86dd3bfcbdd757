/*
 * Stores PvpData through the identity-based persister base, under the file name PvpData.
 */
using BravoNor.Engine.Dtos;
using BravoNor.Identity;
namespace BravoNor.PVP {

    public class PvpDataPersister : AbstractIdentityBasedPersister<PvpData> {
        protected override string GetFileName() {
            return "PvpData";
        }
    }
}
