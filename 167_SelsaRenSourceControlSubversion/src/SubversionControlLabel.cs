using System;
using System.Diagnostics;
using System.Text;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.SourceControl.Subversion
{
    /// <summary>
    /// Implements [ISourceControlLabel] to create a Subversion specific label
    /// </summary>
    [DebuggerDisplay("Name: {m_name}, VersionNumber: {m_versionNumber}")]
    public class SubversionControlLabel : ISourceControlLabel
    {
        /// <summary>
        /// Member variables
        /// </summary>
        private readonly string m_name;
        private readonly long m_versionNumber;
        private readonly string m_username;
        private readonly DateTime m_date;
        private readonly string m_comment;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">The name of the label</param>
        /// <param name="versionNumber">The version the label points to</param>
        /// <param name="username">The person that has created the label</param>
        /// <param name="comment">Describes why that label has been created</param>
        /// <param name="date">The creation date of the label</param>
        internal SubversionControlLabel(string name, long versionNumber, string username, string comment, DateTime date)
        {
            // All fields are readonly and set only here, so a label never changes after
            // construction.
            m_name = name;
            m_versionNumber = versionNumber;
            m_username = username;
            m_comment = comment;
            m_date = date;
        }

        /// <summary>
        /// Gets the name of the label
        /// </summary>
        public string Name
        {
            get { return m_name; }
        }

        /// <summary>
        /// The name of the person that has created the label
        /// </summary>
        public string UserLogin
        {
            // Returns the same stored username as UserName, because the constructor takes only one
            // user value.
            get { return m_username; }
        }

        /// <summary>
        /// Gets the name of the person that has created the label
        /// </summary>
        public string UserName
        {
            // Returns the same stored username as UserLogin, so the two properties never differ
            // for a label.
            get { return m_username; }
        }

        /// <summary>
        /// Describes why that label has been created
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
        }

        /// <summary>
        /// Version ID
        /// </summary>
        public long VersionNumber
        {
            get { return m_versionNumber; }
        }

        /// <summary>
        /// Gets the creation date of the label
        /// </summary>
        public DateTime Date
        {
            get { return m_date; }
        }

        /// <summary>
        /// Returns single tab position formatted string
        /// </summary>
        public override string ToString()
        {
            // Delegates to the indented overload at depth zero, labelling the value "this", so
            // both overloads produce the same block layout.
            return ToString(0, "this");
        }

        /// <summary>
        /// Returns a formatted debug information for this structure
        /// </summary>
        /// <param name="alignPosition">A depth parameter used for the indetation</param>
        /// <param name="paramName">A display information for this var</param>
        public string ToString(int alignPosition, string paramName)
        {
            // The prefix comes from alignPosition so the block can nest inside another dump; each
            // field line carries one extra tab beyond the header.
            string tabString = StringHelper.GetMultiTabString(alignPosition);

            StringBuilder builder = new StringBuilder();
            // The opening and closing marker lines use the bare prefix, so a dump at depth zero
            // has markers at column zero and fields indented one tab.
            builder.AppendFormat("{0}>>>>> Label item debug info\n", tabString);
            builder.AppendFormat("\t{0}Parameter name : '{1}'\n", tabString, paramName);
            builder.AppendFormat("\t{0}Name : '{1}'\n", tabString, Name);
            builder.AppendFormat("\t{0}VersionNumber : '{1}'\n", tabString, VersionNumber);
            builder.AppendFormat("\t{0}UserName : '{1}'\n", tabString, UserName);
            builder.AppendFormat("\t{0}UserLogin : '{1}'\n", tabString, UserLogin);
            builder.AppendFormat("\t{0}Comment : '{1}'\n", tabString, Comment);
            // Date is formatted with the current culture's default DateTime format, so the output
            // varies with the thread culture.
            builder.AppendFormat("\t{0}Date : '{1}'\n", tabString, Date);
            builder.AppendFormat("{0}<<<<< Label item debug info\n", tabString);

            return builder.ToString();
        }
    }
}
