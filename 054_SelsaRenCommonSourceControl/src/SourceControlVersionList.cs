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
    /// Version list. Represents result of GetVersions method.
    /// </summary>
    public class SourceControlVersionList : List<ISourceControlVersion>, ISourceControlVersionList
    {
        /// <summary>
        /// Item whose versions this list holds. The debug output reads RepositoryPath from it, so
        /// it must not be null there.
        /// </summary>
        private readonly ISourceControlItem m_item;

        public SourceControlVersionList(ISourceControlItem item)
            : base()
        {
            m_item = item;
        }

        public ISourceControlItem Item
        {
            get { return m_item; }
        }

        /// <summary>
        /// Searches for a version with a specified version number.
        /// </summary>
        /// <param name="versionNumber">Version number.</param>
        /// <returns>The version found.</returns>
        public ISourceControlVersion Find(long versionNumber)
        {
            // This is a linear search, and the first version with the matching number wins, so
            // duplicate numbers hide the later entries. It returns null when there is no match.
            foreach(ISourceControlVersion item in this)
            {
                if(item.VersionNumber == versionNumber)
                    return item;
            }
            return null;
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
            // Versions are printed at alignPosition + 1, so int.MaxValue would overflow.
            if (alignPosition == int.MaxValue)
                throw new ArgumentOutOfRangeException("alignPosition", "alignPosition must be lesser than Int32.ManValue");

            string tab = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder sb = new StringBuilder();

            sb.AppendFormat("{0}>>>>> Version list debug info [{1}]\n", tab, Count);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tab, paramName);
            sb.AppendFormat("\t{0}Item path : '{1}'\n", tab, m_item.RepositoryPath);

            // A running counter is used instead of IndexOf, so duplicate versions still get
            // distinct numbers and the loop stays linear.
            int versionIndex = 1;
            foreach (ISourceControlVersion item in this)
            {
                sb.Append(item.ToString(alignPosition + 1, string.Format(CultureInfo.InvariantCulture, "Item #{0}", versionIndex++)));
                sb.Append(this.Count > 1 ? string.Format(CultureInfo.InvariantCulture, "\t{0}---\n", tab) : string.Empty);
            }

            sb.AppendFormat("{0}<<<<< Version list debug info\n", tab);

            return sb.ToString();
        }
    }
}
