/*
 * Callbacks that return the text between two locations; the handler variant first takes an object
 * tab key.
 */
namespace SelsaRen.Common.Formatting.SyntaxHighlighting
{
    public delegate string GetTextRangeEvent(Location beginLocation, Location endLocation);

    public delegate string GetTextRangeHandler(object tabKey, Location beginLocation, Location endLocation);
}
