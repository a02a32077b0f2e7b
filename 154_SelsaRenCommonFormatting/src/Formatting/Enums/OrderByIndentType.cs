/*
 * Indent choice for ORDER BY: aligned with its keyword, with WHERE, or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum OrderByIndentType
  {
    AlignWithKeyword,
    AlignWithWhere,
    Fixed
  }
}
