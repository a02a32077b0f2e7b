/*
 * Aligns JOIN keywords either with the keyword or with the table.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum JoinKeywordAlignment
  {
    AlignWithKeyword,
    AlignWithTable
  }
}
