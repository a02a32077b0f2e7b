/*
 * Actions on garbage around a terminal: set or clear preceding and following garbage, shift the
 * terminal to a new line, or clear, keeping line breaks.
 */
namespace SelsaRen.Common.Formatting.Formatting.Formatters.Helpers
{
  internal enum ChangeGarbageAction
  {
    ClearPrecedingGarbage,
    SetPrecedingGarbage,
    SetFollowingGarbage,
    ShiftTerminalToNewLine,
    ClearTerminalGarbage,
    ClearTerminalAndCommentGarbage,
    ClearTerminalGarbageExceptLineBreak,
    ClearTerminalAndCommentGarbageExceptLineBreak
  }
}
