/*
 * Returns the text between two locations for a tab given by a key object.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate string GetTextRangeHandler(object tabKey, Location beginLocation, Location endLocation);
}
