/*
 * Opening parenthesis placement: same position, aligned with keyword, or fixed indent.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum OpeningParenthesisIndentType
  {
    PlaceAtSamePosition,
    AlignWithKeyword,
    Fixed
  }
}
