// Stand-in for UnityEngine.TextAsset: the contents of a text or bytes file.
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        private readonly byte[] content;

        public TextAsset() : this("")
        {
        }

        public TextAsset(string text)
        {
            content = Encoding.UTF8.GetBytes(text);
        }

        internal TextAsset(byte[] bytes)
        {
            content = bytes;
        }

        public string text
        {
            get { return new UTF8Encoding(false).GetString(content).TrimStart('\uFEFF'); }
        }

        public byte[] bytes
        {
            get { return content; }
        }

        public override string ToString()
        {
            return text;
        }
    }
}
