/*
 * Indent for code inside parentheses: fixed, keyword-aligned, or same position.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum CodeWithinParenthesisIndentType
  {
    Fixed,
    AlignWithKeyword,
    PlaceAtSamePosition
  }
}
