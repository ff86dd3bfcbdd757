using System.Text;

namespace BravoNor.Utilities
{
    /// <summary>
    /// Replaces [tag] inline tags and then |key| localization tags in text.
    /// </summary>
    public class InlineTextTagConverter
    {
        public const char TAG_OPENING_CHARACTER = '[';
        public const char TAG_CLOSING_CHARACTER = ']';
        public const char LOCTAG_OPENING_CHARACTER = '|';
        /// <summary>
        /// The opening and closing characters are the same, so a |key| pair is found by taking the
        /// next pipe after an opening one.
        /// </summary>
        public const char LOCTAG_CLOSING_CHARACTER = '|';
        public const char PARAM_SPLIT_CHAR = '=';

        // Injections
        [Inject] public InlineTextTagMapper InlineTextTagMapper { private get; set; }
        [Inject] public LocalizationMapper LocalizationMapper { private get; set; }

        private InlineTextTagValidatorAndConverter InlineTextTagValidatorAndConverterInstance;
        private LocalizedTextTagValidatorAndConverter LocalizedTextTagValidatorAndConverterInstance;

        /// <summary>
        /// This runs after injection, so both mappers are set before the converters wrap them.
        /// </summary>
        [PostConstruct]
        public void CreateValidatorAndConverters ()
        {
            InlineTextTagValidatorAndConverterInstance = new InlineTextTagValidatorAndConverter(InlineTextTagMapper);
            LocalizedTextTagValidatorAndConverterInstance = new LocalizedTextTagValidatorAndConverter(LocalizationMapper);
        }

        public virtual string Convert(string originalText)
        {
            // Inline tags are converted first, so their replacement text can contain |key| tags
            // that the second pass then localizes.
            string tagConvertedText = ConvertText(originalText, InlineTextTagValidatorAndConverterInstance, TAG_OPENING_CHARACTER, TAG_CLOSING_CHARACTER);
            string localizedTextConvertedText = ConvertText(tagConvertedText, LocalizedTextTagValidatorAndConverterInstance, LOCTAG_OPENING_CHARACTER, LOCTAG_CLOSING_CHARACTER);
            return localizedTextConvertedText;
        }

        private string ConvertText(string originalText, TagValidatorAndConverter validatorAndConverter, char openChar, char closeChar)
        {
            StringBuilder textBuilder = new StringBuilder();
            int textReaderIndex = 0;
            // Tag bounds are given inclusive of the bracket characters.
            int tagStartIndex = 0;
            int tagEndIndex = 0;
            string tagborTag = null;

            // read the text until we cannot find more tags.
            while (FindFirstTag(originalText, textReaderIndex, openChar, closeChar, ref tagborTag, ref tagStartIndex, ref tagEndIndex))
            {
                // Add all un-evaluated text up until the opening tag position of this current tag
                textBuilder.Append(originalText, textReaderIndex, tagStartIndex - textReaderIndex);

                // Convert the tag into the replacement text we need
                var tagLabel = tagborTag;
                string tagParam = null;
                // tagLabel keeps the whole tag when there is no '=' in it. For example, [x=5]
                // gives the label x and the param 5.
                bool hasParam = SplitParam(tagborTag, PARAM_SPLIT_CHAR, ref tagLabel, ref tagParam); // Check for any parameters
                if (validatorAndConverter.HasTag(tagLabel))
                {
                    // The tag was a valid tag inside of the validator, so convert it
                    string replacingText = validatorAndConverter.ConvertTag(tagLabel);

                    // Check if the tag needs any parameterized info, and if so, inject it into the display tag
                    if (hasParam)
                        replacingText = FormatWithParam(replacingText, tagParam);

                    textBuilder.Append(replacingText);

                    // Set the reader the ending tag of this position so we can continue parsing if tags exist
                    textReaderIndex = tagEndIndex + 1; // + 1 to make it skip the closing character
                }
                else
                {
                    // The tag was not in the validator, so just export that opening char
                    textBuilder.Append(originalText, tagStartIndex, 1);

                    // Move the reader to start over + 1 inside this bad tag to see if there are any valid tags within this tag
                    textReaderIndex = tagStartIndex + 1;
                }
            }

            // Append the remainding characters to the builder
            int remainingCharacters = originalText.Length - textReaderIndex;
            // This also covers text with no tags, which is copied whole.
            textBuilder.Append(originalText, textReaderIndex, remainingCharacters);

            // Return the conerted text
            return textBuilder.ToString();
        }

        private static bool FindFirstTag(string text, int startSearchIndex, char openChar, char closeChar,
            ref string tag, ref int tagStartIndex, ref int tagEndIndex)
        {
            int startIndex = text.IndexOf(openChar, startSearchIndex);

            if (startIndex < 0)
            {
                // Fail fast, indicate it failed to find a new tag
                return false;
            }

            // An opening character with no closing one after it ends the search, so the rest of
            // the text is copied unchanged.
            int endIndex = text.IndexOf(closeChar, startIndex + 1);

            if (endIndex < 0)
            {
                // Fail fast, indicate it failed to find a new tag
                return false;
            }

            // Set the outs
            tagStartIndex = startIndex;
            tagEndIndex = endIndex;
            // The stored tag excludes both delimiters. "[]" gives an empty tag.
            tag = text.Substring(startIndex + 1, endIndex - startIndex - 1);

            // Return validity
            return true;
        }

        /// <summary>
        /// This method attempts to break the tag into two strings, a tag and param, with a separator of splitChar.
        /// Returns true if it finds one, and false if it doesn't
        /// </summary>
        public static bool SplitParam(string tag, char splitChar, ref string tagLabel, ref string tagParam)
        {
            int splitIndex = tag.IndexOf(splitChar);

            if (splitIndex == -1)
                return false;

            tagLabel = tag.Substring(0, splitIndex);
            // Only the first '=' splits the tag, so "a=b=c" gives the label a and the param "b=c".
            tagParam = tag.Substring(splitIndex + 1, tag.Length - splitIndex - 1);
            return true;
        }

        public static string FormatWithParam(string tag, string param)
        {
            return string.Format(tag, param);
        }

        private class InlineTextTagValidatorAndConverter : TagValidatorAndConverter
        {
            private readonly InlineTextTagMapper TagMapper;

            public InlineTextTagValidatorAndConverter(InlineTextTagMapper tagMapper)
            {
                TagMapper = tagMapper;
            }

            /// <summary>
            /// A lookup whose value is thrown away, and ConvertTag repeats the same lookup.
            /// </summary>
            public bool HasTag(string tag)
            {
                string ignored;
                return TagMapper.GetTextForTag(tag, out ignored);
            }

            public string ConvertTag(string tag)
            {
                string result;
                TagMapper.GetTextForTag(tag, out result);
                return result;
            }
        }

        private class LocalizedTextTagValidatorAndConverter : TagValidatorAndConverter
        {
            public const char TAG_SPLIT_CHAR = '=';

            private readonly LocalizationMapper LocalizationMapper;

            public LocalizedTextTagValidatorAndConverter (LocalizationMapper mapper)
            {
                LocalizationMapper = mapper;
            }

            /// <summary>
            /// Localization keys are matched as given. Inline tags are matched case-insensitively.
            /// </summary>
            public bool HasTag(string tag)
            {
                return LocalizationMapper.HasKey(tag);
            }

            public string ConvertTag(string tag)
            {
                return LocalizationMapper.TranslateString(tag);
            }
        }

        private interface TagValidatorAndConverter
        {
            bool HasTag(string tag);
            string ConvertTag(string tag);
        }
    }

}
