/*
 * Indent choice for WHERE: aligned with its keyword, with FROM, or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum WhereIndentType
  {
    AlignWithKeyword,
    AlignWithFrom,
    Fixed
  }
}
