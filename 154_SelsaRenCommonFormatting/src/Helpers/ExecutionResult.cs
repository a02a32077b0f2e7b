/*
 * Flag outcomes of a run; Mask is 0x1F, all five outcome bits together.
 */
using System;

namespace SelsaRen.Common.Formatting.Helpers
{
  [Flags]
  public enum ExecutionResult
  {
    Success = 0x0001,
    Failure = 0x0002,
    Cancel = 0x0004,
    Timeout = 0x0008,
    Halted = 0x0010,
    Mask = 0x001F
  }
}
