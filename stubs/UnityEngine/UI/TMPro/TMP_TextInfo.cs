// Stand-in for TMPro.TMP_TextInfo: what parsing a text yields: its <link="id">text</link> tags, in order.
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace TMPro
{
    public class TMP_TextInfo
    {
        private static readonly Regex Tag = new Regex("<(/?)([a-zA-Z]+)(?:=\"?([^\">]*)\"?)?[^>]*>");

        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];

        public static TMP_TextInfo Parse(string text)
        {
            var links = new List<TMP_LinkInfo>();
            var visible = new StringBuilder();
            string openId = null;
            int openStart = 0;
            int position = 0;
            text = text ?? string.Empty;
            foreach (Match tag in Tag.Matches(text))
            {
                visible.Append(text, position, tag.Index - position);
                position = tag.Index + tag.Length;
                // Only the lowercase name link is matched in this stub, while TextMesh Pro reads
                // tag names regardless of case.
                if (tag.Groups[2].Value != "link")
                {
                    continue;
                }
                if (tag.Groups[1].Value.Length == 0)
                {
                    openId = tag.Groups[3].Value;
                    openStart = visible.Length;
                }
                else if (openId != null)
                {
                    links.Add(new TMP_LinkInfo { link = openId, param = visible.ToString(openStart, visible.Length - openStart) });
                    openId = null;
                }
            }
            return new TMP_TextInfo { linkInfo = links.ToArray() };
        }
    }
}
