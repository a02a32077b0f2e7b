/*
 * How search text is read: as literal text, a wildcard pattern or a regex.
 */
namespace SelsaRen.Complete.SearchGrid
{
    public enum MatchingTypes : int
    {
        Text = 0,
        WildCards = 1,
        Regex = 2
    }
}
