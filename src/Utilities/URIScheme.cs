/*
 * Holds the prefix that starts a local file URI.
 */
using UnityEngine;

namespace BravoNor.Utilities
{
    public class URIScheme
    {
        public const string FILE = "file://";
    }
}
