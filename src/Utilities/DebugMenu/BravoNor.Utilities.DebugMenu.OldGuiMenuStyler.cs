/*
 * Swaps the legacy GUI skin's label, button, box and vertical scrollbar styles for bold,
 * word-wrapped copies whose font is scaled to the screen, and can put the saved originals back.
 * TryInit must run before ApplyStyle, since the copies and saved originals are created there.
 * RevertStyle restores whatever styles the skin had at that first TryInit.
 */
using UnityEngine;

namespace BravoNor.Utilities.DebugMenu
{
    public class OldGuiMenuStyler
    {
        private const float BIGGEST_FONT_SIZE = 40f;
        private const float BIGGEST_VERTICAL_RES = 1920f;
        
        private GUIStyle OldLabelStyle;
        private GUIStyle OldButtonStyle;
        private GUIStyle OldBoxStyle;
        private GUIStyle OldVerticalScrollbar;
        private GUIStyle OldVerticalScrollbarThumb;
        private GUIStyle Label;
        private GUIStyle Button;
        private GUIStyle Box;
        private GUIStyle VerticalScrollbar;
        private GUIStyle VerticalScrollbarThumb;
        private bool Initialized;

        public void TryInit(DebugMenuComponent menu)
        {
            // Originals are captured only on the first call, so later changes to the skin are not
            // saved.
            if (Initialized)
            {
                return;
            }
            
            OldLabelStyle = GUI.skin.label;
            OldButtonStyle = GUI.skin.button;
            OldBoxStyle = GUI.skin.box;
            OldVerticalScrollbar = GUI.skin.verticalScrollbar;
            OldVerticalScrollbarThumb = GUI.skin.verticalScrollbarThumb;
            // The string converts to the current skin's style of that name, and the constructor
            // copies it, so edits below leave the saved originals untouched.
            Label = new GUIStyle("label");
            Button = new GUIStyle("button");
            Box = new GUIStyle("box");
            VerticalScrollbar = new GUIStyle("verticalScrollbar");
            VerticalScrollbarThumb = new GUIStyle("verticalScrollbarThumb");
            Label.wordWrap = Button.wordWrap = Box.wordWrap = true;
            Label.fontStyle = Button.fontStyle = Box.fontStyle = FontStyle.Bold;
            // A fixed width keeps the scrollbar the same size whatever the font size.
            VerticalScrollbar.fixedWidth = LegacyGuiDebugRendererConstants.ScrollbarWidth;
            VerticalScrollbarThumb.fixedWidth = LegacyGuiDebugRendererConstants.ScrollbarWidth;
            
            Initialized = true;
        }
        
        public void ApplyStyle(DebugMenuComponent menu)
        {
            // The legacy IMGUI backend doesn't scale with the screen, so the font size is scaled from
            //  40pt at a vertical resolution of 1920 to the current screen height.
            var fontSize = (int)((Screen.height / BIGGEST_VERTICAL_RES) * BIGGEST_FONT_SIZE);
            // At 1080 pixels tall, the size is 1080/1920 × 40 = 22.5, truncated to 22; it is
            // recomputed on every call, so resolution changes take effect.
            Label.fontSize = Button.fontSize = Box.fontSize = fontSize;
            GUI.skin.label = Label;
            GUI.skin.button = Button;
            GUI.skin.box = Box;
            GUI.skin.verticalScrollbar = VerticalScrollbar;
            GUI.skin.verticalScrollbarThumb = VerticalScrollbarThumb;
        }
        
        public void RevertStyle()
        {
            // Puts back the style objects saved by TryInit, undoing everything ApplyStyle
            // assigned.
            GUI.skin.label = OldLabelStyle;
            GUI.skin.button = OldButtonStyle;
            GUI.skin.box = OldBoxStyle;
            GUI.skin.verticalScrollbar = OldVerticalScrollbar;
            GUI.skin.verticalScrollbarThumb = OldVerticalScrollbarThumb;
        }
    }
}
