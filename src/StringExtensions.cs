namespace BravoNor
{
    public static class StringExtensions
    {
        /// <summary>
        /// string.Format with the format string first: "{0}-{1}".Fmt(a, b).
        /// </summary>
        public static string Fmt(this string format, params object[] args)
        {
            return string.Format(format, args);
        }
    }
}
