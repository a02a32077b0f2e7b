/*
 * Returns the text between a begin location and an end location.
 */
using SelsaRen.Common.Formatting.SyntaxHighlighting;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
  public delegate string GetTextRangeEvent(Location beginLocation, Location endLocation); 
}
