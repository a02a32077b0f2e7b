/*
 * Indent choice for FROM: aligned with the keyword or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum FromIndentType
  {
    AlignWithKeyword,
    Fixed
  }
}
