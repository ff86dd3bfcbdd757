/*
 * Collects many lines in a StringBuilder and writes them with Debug.Log in chunks. Whenever the
 * next piece would bring the buffer to 16000 characters or more, the buffer is logged and
 * restarted from the header, so each chunk carries the header again.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace BravoNor.Application
{
    /// <summary>Use this when you need to log a ton of stuff at once.
    /// It will avoid flooding Unity's log window.</summary>
    public class MassTextLogger
    {
        private const int UNITY_LOG_LIMIT_MORE_OR_LESS = 16000; // I can't trust Unity not to truncate my logs.

        private string StarterText;
        private StringBuilder BuilderBuddy;

        public MassTextLogger(string header)
        {
            Start(header);
        }

        public MassTextLogger(string format, params object[] args)
        {
            StartFormat(format, args);
        }

        /// <summary>
        /// Writes each item as " - item" on its own line and logs the last chunk through the final
        /// Dump. A null item throws at ToString.
        /// </summary>
        public static void LogList(IEnumerable<object> thingsToLog, string topText = null)
        {
            if (string.IsNullOrEmpty(topText))
            {
                topText = "Logging a list\n";
            }

            MassTextLogger massTextLogger = new MassTextLogger(topText);
            foreach (object thing in thingsToLog)
            {
                massTextLogger.AppendFormat(" - {0}\n", thing.ToString());
            }

            massTextLogger.Dump();
        }

        public void Start(string header)
        {
            StarterText = header + "\n";
            BuilderBuddy = new StringBuilder(StarterText);
        }

        /// <summary>
        /// Unlike Start, this adds no newline after the formatted header.
        /// </summary>
        public void StartFormat(string format, params object[] args)
        {
            StarterText = string.Format(format, args);
            BuilderBuddy = new StringBuilder(StarterText);
        }

        /// <summary>
        /// Example: with 15990 characters buffered and a 20-character string, the total of 16010
        /// reaches the limit. The 15990 characters are logged, and the string goes into a fresh
        /// header-only buffer. A single string longer than the limit is still appended whole.
        /// </summary>
        public void Append(string newString)
        {
            int charCount = BuilderBuddy.Length + newString.Length;
            if (charCount >= UNITY_LOG_LIMIT_MORE_OR_LESS)
            {
                Dump();
                BuilderBuddy = new StringBuilder(StarterText);
            }

            BuilderBuddy.Append(newString);
        }

        public void AppendFormat(string format, params object[] args)
        {
            Append(string.Format(format, args));
        }

        /// <summary>
        /// Logs the buffer without clearing it, so calling Dump twice logs the same text twice.
        /// </summary>
        public void Dump() 
        {
            Debug.Log(BuilderBuddy);
        }
    }
}
