/*
 * Holds Summary items in a SortedList keyed by a running integer, so enumeration and the array
 * getters return items in the order they were added. Summaries and GetSummariesList expose
 * captions only, while GetSummaryList returns the objects. SaveSummariesToFile writes captions to
 * disk sorted by each Summary's creation Order instead.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;

namespace SelsaRen.DataDiff.Engine.Comments
{
    public class SummaryCollection
    {
        /// <summary>
        /// Keys are maxSummary values that start at 1 and rise by one per Add, so ascending key
        /// order equals insertion order.
        /// </summary>
        private SortedList summaryCollection = new SortedList();
        private int maxSummary;
        public int Count { get { return summaryCollection.Count; } }
        public string Summaries
        {
            get
            {
                var summariesList = GetSummariesList();
                if (summariesList == null || summariesList.Length == 0)
                {
                    return string.Empty;
                }

                var stringOfSummaries = new StringBuilder(string.Empty);
                foreach (var s in summariesList)
                {
                    // Each caption is followed by CRLF, the last one included.
                    stringOfSummaries.AppendFormat("{0}\r\n", s);
                }

                return stringOfSummaries.ToString();
            }
        }

        public void Add(Summary summary)
        {
            // A null summary is dropped without error and uses up no key.
            if (summary == null)
            {
                return;
            }
            
            maxSummary++;

            summaryCollection.Add(maxSummary, summary);
        }

        public void Clear()
        {
            summaryCollection.Clear();
            // Keys start at 1 again; the static Summary order counter is left as it is.
            maxSummary = 0;
        }

        public IEnumerator GetEnumerator() { return summaryCollection.GetValueList().GetEnumerator(); }

        public string[] GetSummariesList()
        {
            // Returns an empty array rather than null, so the null check in Summaries never
            // triggers for this collection.
            if (Count <= 0)
            {
                return new string[0];
            }

            var summaries = new string[Count];
            var i = 0;
            foreach (int key in summaryCollection.GetKeyList())
            {
                summaries[i] = ((Summary)summaryCollection[key]).Caption;
                i++;
            }
            return summaries;
        }

        public Summary[] GetSummaryList()
        {
            if (Count <= 0)
            {
                return new Summary[0];
            }

            var summaries = new Summary[Count];
            var i = 0;
            foreach (int key in summaryCollection.GetKeyList())
            {
                summaries[i] = (Summary)summaryCollection[key];
                i++;
            }

            return summaries;
        }

        public bool SaveSummariesToFile(string filePath)
        {
            var summaries = GetSummaryList();
            if (!summaries.Any())
            {
                return false;
            }

            // Captions are joined with Environment.NewLine and no trailing separator, e.g.
            // captions A and B give A, a newline, then B. The empty check above matters because
            // Aggregate without a seed throws on an empty sequence. File.WriteAllText replaces any
            // existing file.
            var summariesString = summaries.OrderBy(s => s.Order)
                .Select(s => s.Caption).Aggregate((x, y) => x = x + Environment.NewLine + y);
            File.WriteAllText(filePath, summariesString);
            return true;
        }
    }
}
