/*
 * Lowercases and trims the code, then keeps its first two characters, so " US-x" becomes "us". The
 * input must be non-null and have at least two characters left after trimming.
 */
using System;

namespace BravoNor.Common
{
    public class CountryCodeSanitizer
    {
        public CountryCodeSanitizer()
        {
        }

        public static string SanitizeCountryCode(string countryCode)
        {
            var sanitizedCountryCode = countryCode.ToLowerInvariant().Trim();
            sanitizedCountryCode = sanitizedCountryCode.Substring(0, 2);
            return sanitizedCountryCode;
        }
    }
}
