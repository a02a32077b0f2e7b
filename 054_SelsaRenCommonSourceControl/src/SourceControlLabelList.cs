using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Globalization;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Helpers.Comparer;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// Represents list of source control labels.
    /// </summary>
    public class SourceControlLabelList : List<ISourceControlLabel>, ISourceControlLabelList
    {
        /// <summary>
        /// Item whose labels this list holds. It is read only for the debug output.
        /// </summary>
        private readonly ISourceControlItem m_item;

        public SourceControlLabelList(ISourceControlItem item)
            : base()
        {
            m_item = item;
        }

        /// <summary>
        /// Searches for a source control label with the specified name.
        /// </summary>
        /// <param name="labelName">The label name to locate. The value cannot be a null reference (Nothing in Visual Basic) or <see cref="String.Empty"/>.</param>
        /// <returns>An object that represents the first label of the array with the specified name.</returns>
        public ISourceControlLabel Find(string labelName)
        {
            foreach (ISourceControlLabel item in this)
            {
               // The match ignores case and the first hit wins, so labels that differ only in case
               // hide each other. The search is linear and does not depend on Sort().
               if (StringHelper.CompareIgnoreCase(labelName, item.Name))
                    return item;
            }
            return null;
        }

        /// <summary>
        /// Sorts the elements in the entire List&lt;T&gt; using the object's default comparison method.
        /// </summary>
        public void Sort()
        {
            // Sorting changes which label Find returns first when names differ only in case.
            Sort(new SourceControlLabelComparer());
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
            // Each label is printed at alignPosition + 1, so int.MaxValue would overflow.
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Label list debug info [{1}]\n", tab, this.Count);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
            // m_item must not be null here, because RepositoryPath is read from it.
            sb.AppendFormat("\t{0}Item path : '{1}'\n", tab, m_item.RepositoryPath);

            foreach (ISourceControlLabel item in this)
            {
                // IndexOf here is the linear List search, so duplicate labels print the number of
                // their first occurrence.
                sb.Append(item.ToString(alignPosition + 1, string.Format(CultureInfo.InvariantCulture, "Item #{0}", this.IndexOf(item) + 1)));
                sb.Append(this.Count > 1 ? string.Format(CultureInfo.InvariantCulture, "\t{0}---\n", tab) : string.Empty);
            }

            sb.AppendFormat("{0}<<<<< Label list debug info\n", tab);

            return sb.ToString();
        }
    }
}
