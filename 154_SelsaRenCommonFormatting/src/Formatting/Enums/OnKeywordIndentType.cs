/*
 * Indent for ON: fixed, or aligned with join keyword, previous keyword or first table.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum OnKeywordIndentType
  {
    Fixed,
    AlignWithJoinKeyword,
    AlignWithBeginningOfPreviousKeyword,
    AlignWithFirstTable
  }
}
