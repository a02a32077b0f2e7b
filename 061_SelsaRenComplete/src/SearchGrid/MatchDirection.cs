/*
 * The direction for stepping to the next or previous search match.
 */
namespace SelsaRen.Complete.SearchGrid
{
    public enum MatchDirection : int
    {
        Next = 0,
        Previous = 1
    }
}
