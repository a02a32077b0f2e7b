/*
 * Bit flags for position and line-column forms; All combines both, value 3.
 */
using System;
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    [Flags]
    internal enum LocationType
    {
        Position = 1 << 0,
        LineColumn = 1 << 1,
        All = Position | LineColumn
    }
}
