using strange.extensions.signal.impl;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Loads one text file at a time; the outcome comes through the success or failure signal and
    /// the text is then read with GetText.
    /// </summary>
    public abstract class TextFileLoader
    {
        protected readonly Signal SuccessSignal = new Signal();
        protected readonly Signal<string> FailureSignal = new Signal<string>();
        protected string Text;

        public abstract void LoadFile(string path);

        public Signal GetSuccessSignal()
        {
            return SuccessSignal;
        }

        public Signal<string> GetFailureSignal()
        {
            return FailureSignal;
        }

        public string GetText()
        {
            return Text;
        }
    }
}
