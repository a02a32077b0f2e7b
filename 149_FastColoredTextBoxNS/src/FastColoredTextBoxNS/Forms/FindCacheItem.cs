namespace FastColoredTextBoxNS.Forms
{
    /// <summary>
    /// A searched span, from startIdx to endIdx in global lines: either nothing was found there,
    /// or the match foundPlace ends it.
    /// </summary>
    public class FindCacheItem
    {
        public Place startIdx;

        public Place endIdx;

        public bool notFound;

        public Range foundPlace;
    }
}
