/*
 * Indent choice for SET: aligned with the keyword or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum SetIndentType
  {
    AlignWithKeyword,
    Fixed
  }
}
