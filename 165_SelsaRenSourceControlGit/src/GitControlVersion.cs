using System;
using System.Globalization;
using System.Text;
using NGit.Revwalk;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// One commit in the history of an item.
    /// </summary>
    public class GitControlVersion : ISourceControlVersion
    {
        private readonly RevCommit m_commit;

        internal GitControlVersion(RevCommit commit)
        {
            m_commit = commit;
        }

        internal RevCommit Commit
        {
            get { return m_commit; }
        }

        /// <summary>
        /// The first 15 hex digits of the commit id.
        /// </summary>
        public long VersionNumber
        {
            get { return long.Parse(m_commit.Name.Substring(0, 15), NumberStyles.AllowHexSpecifier); }
        }

        public DateTime Date
        {
            get { return m_commit.GetCommitterIdent().GetWhen(); }
        }

        public string Comment
        {
            get { return m_commit.GetFullMessage(); }
        }

        public string UserName
        {
            get { return m_commit.GetAuthorIdent().GetName(); }
        }

        public string UserLogin
        {
            get { return m_commit.GetAuthorIdent().GetName(); }
        }

        public string Action
        {
            get { return string.Empty; }
        }

        public string ToString(int alignPosition, string paramName)
        {
            string input = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder message = new StringBuilder();

            message.AppendFormat("{0}>>>>> Version item debug info\n", input);
            message.AppendFormat("\t{0}Parameter name : '{1}'\n", input, paramName);
            message.AppendFormat("\t{0}Revision : '{1}'\n", input, VersionNumber);
            message.AppendFormat("\t{0}Date : '{1}'\n", input, Date);
            message.AppendFormat("\t{0}Comment : '{1}'\n", input, Comment);
            message.AppendFormat("\t{0}UserName : '{1}'\n", input, UserName);
            message.AppendFormat("\t{0}UserLogin : '{1}'\n", input, UserLogin);
            message.AppendFormat("\t{0}Action : '{1}'\n", input, Action);
            message.AppendFormat("{0}<<<<< Version item debug info\n", input);
            return message.ToString();
        }
    }
}
