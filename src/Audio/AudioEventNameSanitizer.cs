using System.Text;

namespace BravoNor.Audio
{
    /// <summary>
    /// Sound event names may hold only letters, digits and underscores; any other character
    /// becomes an underscore, so "Play_Shop_Buy Button" gives "Play_Shop_Buy_Button".
    /// </summary>
    public static class AudioEventNameSanitizer
    {
        public static string Sanitize(string eventName)
        {
            var sanitized = new StringBuilder(eventName.Length);
            foreach (char character in eventName)
            {
                bool isValid = (character >= 'a' && character <= 'z') || (character >= 'A' && character <= 'Z')
                    || (character >= '0' && character <= '9') || character == '_';
                sanitized.Append(isValid ? character : '_');
            }
            return sanitized.ToString();
        }
    }
}
