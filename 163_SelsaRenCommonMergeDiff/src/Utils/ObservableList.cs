using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.Utils
{
    /// <summary>
    /// The viewer's list of lines and merge blocks: a List that its callers also hand on as List.
    /// </summary>
    public class ObservableList<T> : List<T>
    {
        public ObservableList()
        {
        }

        public ObservableList(int capacity) : base(capacity)
        {
        }

        public ObservableList(IEnumerable<T> items) : base(items)
        {
        }
    }
}
