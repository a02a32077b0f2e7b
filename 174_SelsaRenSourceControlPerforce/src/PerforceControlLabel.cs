/*
 * Wraps a P4 label together with a change id supplied from outside. It exposes both through the
 * label interface and can also produce a nested, multi-line debug text.
 */
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using System;
using System.Text;
using P4 = Perforce.P4;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Implements the <see cref="ISourceControlLabel"/>
    /// </summary>
    public class PerforceControlLabel : ISourceControlLabel
    {
        private readonly P4.Label m_label;
        private readonly long m_changeId;

        internal PerforceControlLabel(P4.Label label, long changeId)
        {
            m_label = label;
            // The change id is not read from the label. PerforceControlLabelList passes the change
            // id of the item's file at this label.
            m_changeId = changeId;
        }

        public string ToString(int alignPosition, string paramName)
        {
            // The tab prefix comes from StringHelper for alignPosition. Each property line adds
            // one more tab, so the properties sit indented between the >>>>> and <<<<< marker
            // lines.
            string alignTab = StringHelper.GetMultiTabString(alignPosition);
            var labelStringBuilder = new StringBuilder();

            labelStringBuilder.AppendFormat("{0}>>>>> Label item debug info\n", alignTab);
            labelStringBuilder.AppendFormat("\t{0}Parameter name : '{1}'\n", alignTab, paramName);

            labelStringBuilder.AppendFormat("\t{0}Name : '{1}'\n", alignTab, Name);
            labelStringBuilder.AppendFormat("\t{0}Revision : '{1}'\n", alignTab, VersionNumber);
            labelStringBuilder.AppendFormat("\t{0}Date : '{1}'\n", alignTab, Date);
            labelStringBuilder.AppendFormat("\t{0}Comment : '{1}'\n", alignTab, Comment);
            labelStringBuilder.AppendFormat("\t{0}UserName : '{1}'\n", alignTab, UserName);
            labelStringBuilder.AppendFormat("\t{0}UserLogin : '{1}'\n", alignTab, UserLogin);
            labelStringBuilder.AppendFormat("{0}<<<<< Label item debug info\n", alignTab);

            return labelStringBuilder.ToString();
        }

        public string Name
        {
            // The label's Id serves as its display name.
            get { return m_label.Id; }
        }

        public long VersionNumber
        {
            get { return m_changeId; }
        }

        public string UserName
        {
            get { return m_label.Owner; }
        }

        /// <summary>
        /// The same owner value is returned as both UserName and UserLogin.
        /// </summary>
        public string UserLogin
        {
            get { return m_label.Owner; }
        }

        public DateTime Date
        {
            // Date is the label's Update time, not the time of the revision it points at.
            get { return m_label.Update; }
        }

        public string Comment
        {
            // A null description becomes an empty string, so Comment never returns null.
            get { return m_label.Description ?? String.Empty; }
        }
    }
}
