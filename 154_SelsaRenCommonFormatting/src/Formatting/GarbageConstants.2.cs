/*
 * Supplies whitespace for formatting output: a single space, the platform newline, and a double
 * newline built once and cached.
 */
using System;

namespace SelsaRen.Common.Formatting.Formatting;

internal static class GarbageConstants
{
    internal const string SPACE = " ";

    internal static string GetNewLine()
    {
        return Environment.NewLine;
    }
    internal static string GetNewLine2()
    {
        return line2;
    }
    static readonly string line2 = Environment.NewLine + Environment.NewLine;
}
