using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace SelsaRen.Common.MergeDiff.Utils
{
    /// <summary>
    /// A list that reports its changes, with the range operations of List.
    /// </summary>
    public class ObservableList<T> : ObservableCollection<T>
    {
        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        public void InsertRange(int index, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Insert(index++, item);
            }
        }

        public void RemoveRange(int index, int count)
        {
            for (var i = 0; i < count; i++)
            {
                RemoveAt(index);
            }
        }
    }
}
