using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using SelsaRen.Common.Scripting.Properties;
namespace SelsaRen.Common.Scripting.Types
{
    /// <summary>
    /// Collection of <see cref="SimpleDataRow"/>
    /// </summary>
    /// <remarks>
    /// This object implemented without inheritance from DataColumnCollection for prevent problem with DataSets
    /// </remarks>
    public class SimpleDataRowCollection : IEnumerable<SimpleDataRow>
    {
        #region fields
        readonly SimpleDataTable owner;
        readonly List<SimpleDataRow> data = new List<SimpleDataRow>();
        #endregion

        #region constructors
        internal SimpleDataRowCollection(SimpleDataTable owner)
        {
            this.owner = owner;
        }
        #endregion

        #region properties
        /// <summary>
        /// Owner table
        /// </summary>
        public SimpleDataTable Owner
        {
            get { return owner; }
        }

        /// <summary>
        /// Owner columns
        /// </summary>
        public SimpleDataColumnCollection Columns
        {
            get { return owner.Columns; }
        }
        #endregion

        #region public methods
        public void Sort(IComparer<SimpleDataRow> comparer)
        {
            data.Sort(comparer);
        }

        /// <summary>
        /// Binary search. Use only after sorting
        /// </summary>
        public int BinarySearch(IComparer<SimpleDataRow> comparer, SimpleDataRow row)
        {
            // List.BinarySearch may land on any of several equal rows, so the loop walks back to
            // the first match; e.g. equal rows at 3..5 hit at 4 give 3. A miss returns the
            // negative complement of the insertion point unchanged. The rows must already be
            // sorted with the same comparer.
            int index = data.BinarySearch(row, comparer);
            if (index >= 0)
            {
                index--;
                for (; index >= 0; index--)
                {
                    if (comparer.Compare(row, data[index]) != 0)
                        break;
                }
                // The loop stops one past the first match, or at -1, so this steps forward onto
                // it.
                index++;
            }
            return index;
        }

        /// <summary>
        /// All rows equals to compared row. Use only after sorting
        /// </summary>
        public List<SimpleDataRow> FindAllWithBinarySearch(IComparer<SimpleDataRow> comparer, SimpleDataRow row)
        {
            int index = BinarySearch(comparer, row);
            var result = new List<SimpleDataRow>();
            if (index >= 0)
            {
                // Starts at the first match and collects contiguous equal rows; returns an empty
                // list when nothing matches.
                for (; index < data.Count; index++)
                {
                    if (comparer.Compare(row, data[index]) != 0)
                        break;
                    result.Add(data[index]);
                }
                return result;
            }
            return result;
        }

        /// <summary>
        /// Add row to collection
        /// </summary>
        public void Add(SimpleDataRow item)
        {
            // The row is not checked against this collection's columns or owner.
            data.Add(item);
        }

        /// <summary>
        /// Add row to collection
        /// </summary>
        public void Add(params object[] objects)
        {
            // Only this overload checks that the value count equals the column count.
            if (objects.Length != owner.Columns.Count)
            {
                throw new ArgumentException(Resources.ADDINGOBJECTSCOUNTDONTFITCOLUMNSSIZE);
            }
            Add(new SimpleDataRow(this, objects));
        }

        /// <summary>
        /// Adds the range.
        /// </summary>
        /// <param name="items">The items.</param>
        public void AddRange(IEnumerable<SimpleDataRow> items)
        {
            // Items are appended without checks on owner or column count.
            data.AddRange(items);
        }

        /// <summary>
        /// Clear collection
        /// </summary>
        public void Clear()
        {
            data.Clear();
        }

        /// <summary>
        /// Remove row from collection
        /// </summary>
        public bool Remove(SimpleDataRow item)
        {
            return data.Remove(item);
        }

        /// <summary>
        /// Removes all rows matching the predicate.
        /// </summary>
        /// <param name="predicate">Condition of removed rows.</param>
        public int RemoveAll(Predicate<SimpleDataRow> predicate)
        {
            return data.RemoveAll(predicate);
        }

        /// <summary>
        /// Count of rows
        /// </summary>
        public int Count
        {
            get { return data.Count; }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Collections.Generic.IEnumerator`1"/> that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>1</filterpriority>
        public IEnumerator<SimpleDataRow> GetEnumerator()
        {
            return data.GetEnumerator();
        }

        /// <summary>
        /// Removes the row at the specified index.
        /// </summary>
        /// <param name="index">Index of row.</param>
        public void RemoveAt(int index)
        {
            data.RemoveAt(index);
        }
        #endregion

        #region item
        /// <summary>
        /// Row by index
        /// </summary>
        public SimpleDataRow this[int index]
        {
            get
            {
                return data[index];
            }
        }
        #endregion

        #region Implementation of IEnumerable
        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.IEnumerator"/> object that can be used to iterate through the collection.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return data.GetEnumerator();
        }
        #endregion
    }
}
