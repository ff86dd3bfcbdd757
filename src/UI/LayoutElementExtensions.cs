/*
 * Extension that copies a LayoutElement's settings onto another object, obtaining that object's
 * LayoutElement through GetOrAddComponent.
 */
using BravoNor.Utilities;
using UnityEngine;
using UnityEngine.UI;

namespace BravoNor.UI {

    public static class LayoutElementExtensions  {

        public static void CopyParamsTo(this LayoutElement layoutElement, GameObject go) {
            LayoutElement newLayoutElement = go.GetOrAddComponent<LayoutElement>();
            newLayoutElement.ignoreLayout = layoutElement.ignoreLayout;

            // When the source ignores layout only that flag is copied, and the target's size and
            // flexibility values stay as they were.
            if (!layoutElement.ignoreLayout) {
                newLayoutElement.useGUILayout = layoutElement.useGUILayout;
                newLayoutElement.flexibleHeight = layoutElement.flexibleHeight;
                newLayoutElement.flexibleWidth = layoutElement.flexibleWidth;
                newLayoutElement.minHeight = layoutElement.minHeight;
                newLayoutElement.minWidth = layoutElement.minWidth;
                newLayoutElement.preferredHeight = layoutElement.preferredHeight;
                newLayoutElement.preferredWidth = layoutElement.preferredWidth;
            }
        }
    }
}
