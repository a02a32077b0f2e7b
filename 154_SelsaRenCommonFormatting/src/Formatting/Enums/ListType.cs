/*
 * Bit flags for list kinds, one bit each, so Columns | Values is 0x05.
 */
using System;

namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  [Flags]
  public enum ListType
  {
    Columns = 0x01,
    MultiRowValues = 0x02,
    Values = 0x04,
    Parameters = 0x08,
    Variables = 0x10,
    WhereInValues = 0x20,
    Assignments = 0x40,
    Tables = 0x80
  }
}
