namespace FastColoredTextBoxNS.Forms
{
    using System.Collections.Generic;

    /// <summary>
    /// Find and replace settings shared by the find forms and the editor, with the state of a
    /// running search (start and current place, global lines) and its result cache.
    /// </summary>
    public class FindReplaceOptions
    {
        /// <summary>
        /// Searched spans per distinct search, kept in order of their start.
        /// </summary>
        internal Dictionary<FindCacheUnicOptions, List<FindCacheItem>> cache = new Dictionary<FindCacheUnicOptions, List<FindCacheItem>>();

        public FindReplaceOptions()
        {
            FirstSearch = true;
        }

        public string FindText { get; set; }

        public string ReplaceText { get; set; }

        public bool MatchCase { get; set; }

        public bool MatchWholeWord { get; set; }

        public bool SearchUp { get; set; }

        public bool SearchInSelection { get; set; }

        public FindReplaceSearchType SearchType { get; set; }

        /// <summary>
        /// True until the first request of a search has taken its start from the selection.
        /// </summary>
        public bool FirstSearch { get; set; }

        public Place StartPlace { get; set; }

        public Place CurPlace { get; set; }

        internal FindCacheUnicOptions GetUnicOptions()
        {
            FindCacheUnicOptions options = new FindCacheUnicOptions();
            options.findText = FindText;
            options.matchCase = MatchCase;
            options.matchWholeWord = MatchWholeWord;
            options.searchType = SearchType;
            return options;
        }

        internal void AddCacheItem(List<FindCacheItem> items, FindCacheItem item)
        {
            int i = 0;
            while (i < items.Count && items[i].startIdx <= item.startIdx)
            {
                i++;
            }
            items.Insert(i, item);
        }

        public void ClearCache()
        {
            cache.Clear();
        }
    }
}
