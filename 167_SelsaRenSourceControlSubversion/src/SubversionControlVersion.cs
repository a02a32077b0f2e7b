using System;
using System.Diagnostics;
using System.Text;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Implements [ISourceControlVersion] interface for a versioned item
    /// </summary>
    [DebuggerDisplay("VersionNumber: {m_revision}, Version.UserName: {m_author}")]
    public class SubversionControlVersion : ISourceControlVersion
    {
        /// <summary>
        /// MemberVariables
        /// </summary>
        private readonly long m_revision;
        private readonly string m_author;
        private readonly string m_comment;
        private readonly DateTime m_date;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="revision">The revision number</param>
        /// <param name="author">The person that created this version</param>
        /// <param name="comment">User provided comment</param>
        /// <param name="date">The version date</param>
        internal SubversionControlVersion(long revision, string author, string comment, DateTime date)
        {
            // All fields are readonly and set only here, so a version never changes after
            // construction.
            m_revision = revision;
            m_author = author;
            m_comment = comment;
            m_date = date;
        }

        /// <summary>
        /// Gets the version's action (add, edit, delete, ...)
        /// </summary>
        public string Action
        {
            // Always empty, since this type stores no per-version action.
            get { return String.Empty; }
        }

        /// <summary>
        /// User provided comment
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
        }

        /// <summary>
        /// Gets a DateTime variable if the version date
        /// </summary>
        public DateTime Date
        {
            get { return m_date; }
        }

        /// <summary>
        /// The name of the person that created this version
        /// </summary>
        public string UserLogin
        {
            // Returns the same stored author as UserName; the constructor takes only one author
            // value.
            get { return m_author; }
        }

        /// <summary>
        /// Gets the name of the person that created this version
        /// </summary>
        public string UserName
        {
            // Same stored author as UserLogin, so the two properties never differ for a version.
            get { return m_author; }
        }

        /// <summary>
        /// Version ID
        /// </summary>
        public long VersionNumber
        {
            get { return m_revision; }
        }

        /// <summary>
        /// Returns single tab position formatted string
        /// </summary>
        public override string ToString()
        {
            // Delegates to the indented overload at depth zero with the label "this", so both
            // overloads share one layout.
            return ToString(0, "this");
        }

        /// <summary>
        /// Returns a formatted debug information for this structure
        /// </summary>
        /// <param name="alignPosition">A depth parameter used for the indetation</param>
        /// <param name="paramName">A display information for this var</param>
        public string ToString(int alignPosition, string paramName)
        {
            // The prefix depth comes from alignPosition so the block can nest in another dump;
            // field lines get one extra tab.
            string tabString = StringHelper.GetMultiTabString(alignPosition);

            StringBuilder builder = new StringBuilder();
            builder.AppendFormat("{0}>>>>> Version item debug info\n", tabString);
            builder.AppendFormat("\t{0}Parameter name : '{1}'\n", tabString, paramName);
            builder.AppendFormat("\t{0}Revision : '{1}'\n", tabString, VersionNumber);
            // Date uses the current culture's default DateTime format, so the text varies with the
            // thread culture.
            builder.AppendFormat("\t{0}Date : '{1}'\n", tabString, Date);
            builder.AppendFormat("\t{0}Comment : '{1}'\n", tabString, Comment);
            builder.AppendFormat("\t{0}UserName : '{1}'\n", tabString, UserName);
            builder.AppendFormat("\t{0}UserLogin : '{1}'\n", tabString, UserLogin);
            builder.AppendFormat("\t{0}Action : '{1}'\n", tabString, Action);
            builder.AppendFormat("{0}<<<<< Version item debug info\n", tabString);

            return builder.ToString();
        }
    }
}
