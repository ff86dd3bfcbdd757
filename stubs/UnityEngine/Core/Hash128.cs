// Stand-in for UnityEngine.Hash128: a 128-bit hash kept as its 32 hex digits.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Hash128 : IEquatable<Hash128>
    {
        private string hex;

        public bool isValid
        {
            get { return hex != null && hex.Trim('0').Length > 0; }
        }

        public static Hash128 Parse(string hashString)
        {
            string digits = (hashString ?? "").Trim().ToLowerInvariant();
            return new Hash128 { hex = digits.Length >= 32 ? digits.Substring(0, 32) : digits.PadRight(32, '0') };
        }

        public override string ToString()
        {
            return hex ?? new string('0', 32);
        }

        public bool Equals(Hash128 other)
        {
            return ToString() == other.ToString();
        }

        public override bool Equals(object obj)
        {
            return obj is Hash128 other && Equals(other);
        }

        public override int GetHashCode()
        {
            return ToString().GetHashCode();
        }

        public static bool operator ==(Hash128 a, Hash128 b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(Hash128 a, Hash128 b)
        {
            return !a.Equals(b);
        }
    }
}
