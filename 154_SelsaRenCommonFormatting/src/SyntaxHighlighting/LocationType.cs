/*
 * Flags for a location's form, where All, the value 3, combines Position and LineColumn.
 */
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  [Flags]
  internal enum LocationType
  {
    Position = 1,
    LineColumn = 1 << 1,
    All = Position | LineColumn
  }
}
