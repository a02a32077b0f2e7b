/*
 * Indent for join statements: aligned with previous keyword or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum JoinStatementsIndentType
  {
    AlignWithPreviousKeyword,
    Fixed
  }
}
