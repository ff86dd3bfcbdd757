// Stand-in for TMPro.TMP_Text: keeps its string and text style; textInfo lists the <link> tags of the text. Draws nothing.
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        [SerializeField] protected string m_text = string.Empty;
        [SerializeField] protected TextMeshProFont m_fontAsset;
        [SerializeField] protected float m_fontSize = 36f;
        [SerializeField] protected float m_fontSizeMin = 18f;
        [SerializeField] protected float m_fontSizeMax = 72f;
        [SerializeField] protected bool m_enableAutoSizing;
        [SerializeField] protected bool m_enableWordWrapping = true;
        [SerializeField] protected TextOverflowModes m_overflowMode = TextOverflowModes.Overflow;
        [SerializeField] protected TextAlignmentOptions m_textAlignment = TextAlignmentOptions.TopLeft;
        [SerializeField] protected FontStyles m_fontStyle = FontStyles.Normal;
        [SerializeField] protected Vector4 m_margin;

        private static readonly Regex Placeholder = new Regex(@"\{(\d)(?::(\d))?\}");

        [NonSerialized] private TMP_TextInfo ParsedInfo;

        public string text
        {
            get { return m_text; }
            set
            {
                if (m_text == value)
                {
                    return;
                }
                m_text = value;
                ParsedInfo = null;
                hasChanged = true;
            }
        }

        public bool hasChanged { get; set; }

        public TextMeshProFont font
        {
            get { return m_fontAsset; }
            set { m_fontAsset = value; }
        }

        public float fontSize
        {
            get { return m_fontSize; }
            set { m_fontSize = value; }
        }

        public float fontSizeMin
        {
            get { return m_fontSizeMin; }
            set { m_fontSizeMin = value; }
        }

        public float fontSizeMax
        {
            get { return m_fontSizeMax; }
            set { m_fontSizeMax = value; }
        }

        /// <summary>
        /// Only stored in this stub, while TextMesh Pro picks a font size between fontSizeMin and
        /// fontSizeMax that fits when this is on.
        /// </summary>
        public bool enableAutoSizing
        {
            get { return m_enableAutoSizing; }
            set { m_enableAutoSizing = value; }
        }

        public bool enableWordWrapping
        {
            get { return m_enableWordWrapping; }
            set { m_enableWordWrapping = value; }
        }

        public TextOverflowModes OverflowMode
        {
            get { return m_overflowMode; }
            set { m_overflowMode = value; }
        }

        public TextAlignmentOptions alignment
        {
            get { return m_textAlignment; }
            set { m_textAlignment = value; }
        }

        public FontStyles fontStyle
        {
            get { return m_fontStyle; }
            set { m_fontStyle = value; }
        }

        public Vector4 margin
        {
            get { return m_margin; }
            set { m_margin = value; }
        }

        public void SetText(string format, float arg0, float arg1)
        {
            var args = new[] { arg0, arg1 };
            text = Placeholder.Replace(format ?? string.Empty, placeholder =>
            {
                int index = placeholder.Groups[1].Value[0] - '0';
                int decimals = placeholder.Groups[2].Success ? placeholder.Groups[2].Value[0] - '0' : 0;
                return index < args.Length ? args[index].ToString("F" + decimals, CultureInfo.InvariantCulture) : placeholder.Value;
            });
        }

        public TMP_TextInfo textInfo
        {
            get
            {
                // Parsed from the string on the first read after a text change, unlike TextMesh
                // Pro, which fills textInfo only when it regenerates the text mesh.
                if (ParsedInfo == null)
                {
                    ParsedInfo = TMP_TextInfo.Parse(m_text);
                }
                return ParsedInfo;
            }
        }
    }
}
