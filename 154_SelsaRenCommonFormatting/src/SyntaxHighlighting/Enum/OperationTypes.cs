/*
 * Operation codes over uint, with None at zero, then Add and Remove.
 */
using System;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Enum
{
  internal enum OperationTypes : uint
  {
    None = 0,
    Add = 1,
    Remove = 2,
  }
}
