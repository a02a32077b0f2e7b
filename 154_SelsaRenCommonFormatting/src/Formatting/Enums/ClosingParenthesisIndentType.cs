/*
 * Closing parenthesis placement: previous line end, keyword indent, opening parenthesis, or fixed.
 */
namespace SelsaRen.Common.Formatting.Formatting.Enums
{
  public enum ClosingParenthesisIndentType
  {
    AlignToEndOfPreviousLine,
    IndentWithKeyword,
    AlignWithOpeningParenthesis,
    Fixed
  }
}
