using strange.extensions.mediation.impl;
using strange.extensions.signal.impl;
using TMPro;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Shows the translation of Key in the text component on the same object. Its mediator does
    /// the translating, so a key set before the mediator registers is applied on registration.
    /// </summary>
    public class LocalizedTextSetter : View
    {
        public string Key;

        public readonly Signal<string> KeySetSignal = new Signal<string>();

        public void SetKey(string key)
        {
            Key = key;
            KeySetSignal.Dispatch(key);
        }

        public void SetText(string text)
        {
            GetComponent<TMP_Text>().text = text;
        }
    }
}
