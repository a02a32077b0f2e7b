using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SelsaRen.Common.SourceControl.Interfaces;
using System.Globalization;
using SelsaRen.Common.SourceControl.Helpers;

namespace SelsaRen.Common.SourceControl
{
    /// <summary>
    /// List of source control response items.
    /// Implements methods from ISourceControlResponseList interface.
    /// </summary>
    public class SourceControlResponseList : List<ISourceControlResponseItem>, ISourceControlResponseList
    {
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
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Response item list debug info [{1}]\n", tab, Count);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);

            // The foreach casts each item to SourceControlResponseItem, so an item of another
            // implementing type throws InvalidCastException.
            foreach (SourceControlResponseItem item in this)
            {
                // base.IndexOf is a linear search by equality, so duplicate items all print the
                // number of their first occurrence, and the loop is quadratic.
                sb.Append(item.ToString(alignPosition + 1, string.Format(CultureInfo.InvariantCulture, "Item #{0}", base.IndexOf(item) + 1)));
                // The separator is only written when there are two or more items.
                sb.Append(this.Count > 1 ? string.Format(CultureInfo.InvariantCulture, "\t{0}---\n", tab) : string.Empty);
            }

            sb.AppendFormat(CultureInfo.InvariantCulture, "{0}<<<<< Response item list debug info\n", tab);

            return sb.ToString();
        }

        #region ISourceControlReponseList Members

        #endregion
    }
}
