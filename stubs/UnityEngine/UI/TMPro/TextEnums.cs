// Stand-in for the TMPro text option enums: alignment, font style flags and overflow mode.
using System;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 0,
        Center = 5,
        MidlineLeft = 16
    }

    [Flags]
    public enum FontStyles
    {
        Normal = 0,
        Bold = 1
    }

    public enum TextOverflowModes
    {
        Overflow = 0
    }
}
