/*
 * Maps an index straight into a star sprite path under Pvp/Stars.
 */
namespace BravoNor.PVP {

    public class PvpRankStarProvider : IndexedSpriteProvider {

        protected override  string GetSpritePath(string pathFormat, int index) {
            // Unlike the frame and icon providers, -1 has no special case and gives star_-1.
            return string.Format(pathFormat, index);
        }

        protected override string GetSpritePathFormat() {
            return "Pvp/Stars/star_{0}";
        }
    }
}
