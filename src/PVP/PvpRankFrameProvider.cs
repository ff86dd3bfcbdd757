/*
 * Maps a rank index to a frame sprite path under Pvp/Frames, with -1 used for the unknown frame.
 */
namespace BravoNor.PVP {

    public class PvpRankFrameProvider : IndexedSpriteProvider {

        protected override  string GetSpritePath(string pathFormat, int index) {
            // For example, index 3 gives Pvp/Frames/frame_3 and -1 gives Pvp/Frames/frame_unknown.
            if (index == -1) {
                return string.Format(pathFormat, "unknown");
            } else {
                return string.Format(pathFormat, index);
            }
        }

        protected override string GetSpritePathFormat() {
            return "Pvp/Frames/frame_{0}";
        }
    }
}
