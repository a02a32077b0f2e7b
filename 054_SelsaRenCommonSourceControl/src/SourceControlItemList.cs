using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Helpers;
using System.Globalization;
using SelsaRen.Common.SourceControl.Helpers.Comparer;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// List of source control items (files and folders).
    /// Represents return value of source control operations List, Find and Search.
    /// </summary>
    public class SourceControlItemList : List<ISourceControlItem>, ISourceControlItemList
    {
        /// <summary>
        /// Folder this list was produced from. It is set once in the constructor and only read by
        /// Folder and the debug output.
        /// </summary>
        protected readonly ISourceControlFolder m_folder;

        /// <summary>
        /// Creates new instance of list of source control items.
        /// </summary>
        /// <param name="folder">Source control folder.</param>
        public SourceControlItemList(ISourceControlFolder folder)
            : base()
        {
            m_folder = folder;
        }

        /// <summary>
        /// Searches for the specific object and returns the zero-based index of item.
        /// </summary>
        /// <param name="item">The object to locate. The value can be a null reference (Nothing in Visual Basic) for reference types.</param>
        /// <returns>The zero-based index of item in the sorted List&lt;T&gt;, if item is found; otherwise, a negative number that is the bitwise complement of the index of the next element that is larger than item or, if there is no larger element, the bitwise complement of Count.</returns>
        public int IndexOf(ISourceControlItem item)
        {
            // BinarySearch only gives a correct index when the list is already ordered by the same
            // comparer, so call Sort() after adding items. An unsorted list can return a negative
            // value for an item that is present.
            return BinarySearch(item, new SourceControlItemComparer());
        }

        /// <summary>
        /// Searches for a item with the specified RepositoryPath.
        /// </summary>
        /// <param name="item">The object to locate. The value cannot be a null reference (Nothing in Visual Basic).</param>
        /// <returns>An object that represents the first item of the List&lt;T&gt; with the specified RepositoryPath.</returns>
        public ISourceControlItem Find(ISourceControlItem item)
        {
            // A negative index from the binary search means the item is absent, so this returns
            // null rather than throwing.
            int index = IndexOf(item);
            if (index < 0)
                return null;
            // The comparer decides what counts as a match, so the element returned can be a
            // different instance from the argument.
            return this[index];
        }

        /// <summary>
        /// Sorts the elements in the entire List&lt;T&gt; using the object's default comparison method.
        /// </summary>
        public void Sort()
        {
            // This uses the same comparer as IndexOf, which keeps the order that BinarySearch
            // depends on.
            Sort(new SourceControlItemComparer());
        }

        /// <summary>
        /// Fills the list with the items of the folder; each implementor overrides it.
        /// </summary>
        protected virtual void Load(bool recursive)
        {
        }

        /// <summary>
        /// Source control folder.
        /// </summary>
        public ISourceControlFolder Folder
        {
            get { return m_folder; }
        }

        /// <summary>
        /// String representation of this instance.
        /// </summary>
        /// <returns>Returns string representation of this instance.</returns>
        public override string ToString()
        {
            return ToString(0, "this");
        }

        /// <summary>
        /// Returns string representation of specific object reference.
        /// </summary>
        /// <param name="alignPosition">Specifies alignPosition of the string content from left width.</param>
        /// <param name="paramName">Name of method parameter that holds this object.</param>
        /// <returns>Returns string representation of specific object reference.</returns>
        public string ToString(int alignPosition, string paramName)
        {
            // alignPosition + 1 is passed to each child, so int.MaxValue would overflow when the
            // nesting is increased.
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Item list debug info [{1}]\n", tab, this.Count);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
            // Folder must not be null here, otherwise reading RepositoryPath throws.
            sb.AppendFormat("\t{0}Item path : '{1}'\n", tab, Folder.RepositoryPath);

            foreach (ISourceControlItem item in this)
            {
                // base.IndexOf is the linear List search, not the sorted search above. It finds
                // the first equal element, so duplicate items all print the number of their first
                // occurrence, and each lookup makes the loop quadratic.
                sb.Append(item.ToString(alignPosition + 1, string.Format(CultureInfo.InvariantCulture, "Item #{0}", base.IndexOf(item) + 1)));
                // The separator is only written when there are two or more items, so a single item
                // prints without a trailing "---".
                sb.Append(this.Count > 1 ? string.Format(CultureInfo.InvariantCulture, "\t{0}---\n", tab) : string.Empty);
            }

            sb.AppendFormat("{0}<<<<< Item list debug info\n", tab);

            return sb.ToString();
        }
    }
}
