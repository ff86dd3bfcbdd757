// Stand-in for TMPro.TMP_TextUtilities: link hit tests. No glyphs are laid out here, so no link covers any point; a link's rect is its text's rect.
using UnityEngine;

namespace TMPro
{
    public static class TMP_TextUtilities
    {
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera)
        {
            return -1;
        }

        public static void GetWorldSpaceRectForLink(TMP_Text text, int linkIndex, Camera camera, ref Rect rect)
        {
            var corners = new Vector3[4];
            text.rectTransform.GetWorldCorners(corners);
            rect = new Rect(corners[0].x, corners[0].y, corners[2].x - corners[0].x, corners[2].y - corners[0].y);
        }
    }
}
