/*
 * Names where a toast id comes from: a feature unlock or an invalid deck widget.
 */
namespace BravoNor.Quests
{
    public enum ToastIdSource
    {
        FeatureUnlock,
        DeckWidgetInvalid
    }
}
