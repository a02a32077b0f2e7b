using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using System;
using System.Text;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines TFS label for source control
    /// </summary>
    public class TFSControlLabel : ISourceControlLabel
    {
        readonly VersionControlLabel m_label;
        readonly long m_versionNumber;

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlLabel"/> class
        /// </summary>
        /// <param name="label">TFS label</param>
        /// <param name="version">Version for label</param>
        internal TFSControlLabel(VersionControlLabel label, long version)
        {
            // The version is passed in rather than read from the label, so it reflects what
            // CheckLabel computed for this item.
            m_label = label;
            m_versionNumber = version;
        }

        /// <summary>
        /// Gets the name
        /// </summary>
        public string Name => m_label.Name;

        /// <summary>
        /// Gets the version number
        /// </summary>
        public long VersionNumber => m_versionNumber;

        /// <summary>
        /// Gets the user name
        /// </summary>
        public string UserName => m_label.OwnerName;

        /// <summary>
        /// Gets the user login
        /// </summary>
        public string UserLogin => m_label.OwnerName;

        /// <summary>
        /// Gets the comment
        /// </summary>
        public string Comment=> m_label.Comment;

        /// <summary>
        /// Gets the date
        /// </summary>
        public DateTime Date=> m_label.LastModifiedDate;

        /// <summary>
        /// Gets the debug info about current object
        /// </summary>
        /// <returns>Reurns the debug inforamtion about object in string format</returns>
        public override string ToString()
        {
            return ToString(0, "this");
        }

        /// <summary>
        /// Gets the debug info about current object
        /// </summary>
        /// <param name="alignPosition">Align position for message</param>
        /// <param name="paramName">Params name</param>
        /// <returns>Reurns the debug inforamtion about object in string format</returns>
        public string ToString(int alignPosition, string paramName)
        {
            // Every line gets the same indent, and field lines get one extra tab, so nested debug
            // dumps line up under their header.
            string tabText = StringHelper.GetMultiTabString(alignPosition);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}>>>>> Label item debug info\n", tabText);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tabText, paramName);
            sb.AppendFormat("\t{0}Name : '{1}'\n", tabText, Name);
            sb.AppendFormat("\t{0}VersionNumber : '{1}'\n", tabText, VersionNumber);
            sb.AppendFormat("\t{0}UserName : '{1}'\n", tabText, UserName);
            sb.AppendFormat("\t{0}UserLogin : '{1}'\n", tabText, UserLogin);
            sb.AppendFormat("\t{0}Comment : '{1}'\n", tabText, Comment);
            sb.AppendFormat("\t{0}Date : '{1}'\n", tabText, Date);
            sb.AppendFormat("{0}<<<<< Label item debug info\n", tabText);

            return sb.ToString();
        }
    }
}
