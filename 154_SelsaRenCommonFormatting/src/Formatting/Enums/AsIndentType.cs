/*
 * Indent choice for AS: aligned with the keyword or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum AsIndentType
  {
    AlignWithKeyword,
    Fixed
  }
}
