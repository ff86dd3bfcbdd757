namespace BravoNor.Utilities
{
    /// <summary>
    /// Sizes, in pixels, shared by the IMGUI drawing of the debug menu nodes.
    /// </summary>
    public static class LegacyGuiDebugRendererConstants
    {
        public const float MinButtonHeight = 60f;
        public const float ButtonWidth = 300f;
        public const float ColumnWidth = 320f;
        public const float ColumnHeight = 900f;
        public const float ScrollbarWidth = 40f;
    }
}
