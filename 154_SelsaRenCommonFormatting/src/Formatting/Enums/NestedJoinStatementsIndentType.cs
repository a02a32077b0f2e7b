/*
 * Nested join indent: fixed, or aligned with previous join keyword, keyword, or first table.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum NestedJoinStatementsIndentType
  {
    Fixed,
    AlignWithPreviousJoinKeyword,
    AlignWithPreviousKeyword,
    AlignWithFirstTable
  }
}
