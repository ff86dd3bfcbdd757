/*
 * Maps a rank index to an icon sprite path under Pvp/Icons, with -1 used for the unknown icon.
 */
namespace BravoNor.PVP {

    public class PvpRankIconProvider : IndexedSpriteProvider {

        protected override  string GetSpritePath(string pathFormat, int index) {
            // For example, index 2 gives Pvp/Icons/rankicon_2 and -1 gives
            // Pvp/Icons/rankicon_unknown.
            if (index == -1) {
                return string.Format(pathFormat, "unknown");
            } else {
                return string.Format(pathFormat, index);
            }
        }

        protected override string GetSpritePathFormat() {
            return "Pvp/Icons/rankicon_{0}";
        }
    }
}
