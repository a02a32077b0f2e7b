/*
 * Supplies the space and platform newline strings used when token text is rewritten.
 */
using System;

namespace SelsaRen.Common.Formatting.Formatting
{
    internal static class GarbageConstants
    {
        internal const string SPACE = " ";

        /// <summary>
        /// Built once, so every call returns the same two-newline string.
        /// </summary>
        private static readonly string line2 = Environment.NewLine + Environment.NewLine;

        internal static string GetNewLine()
        {
            return Environment.NewLine;
        }

        internal static string GetNewLine2()
        {
            return line2;
        }
    }
}
