// The search history lists a screen works on (they are the lists held by the options, set when the history is loaded).
using System.Collections.Generic;

namespace SelsaRen.Search
{
    public class ObjectSearch
    {
        public List<HistoryObjectSearch> HistoryObjectSearchList { get; set; } = new List<HistoryObjectSearch>();

        public List<HistoryTextSearch> HistoryTextSearchList { get; set; } = new List<HistoryTextSearch>();
    }
}
