using System;
using System.Globalization;
using System.Text;
using NGit;
using NGit.Revwalk;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Git
{
    /// <summary>
    /// A tag, with the commit it marks.
    /// </summary>
    public class GitControlLabel : ISourceControlLabel
    {
        private readonly string m_name;
        private readonly RevCommit m_commit;

        internal GitControlLabel(string name, Ref tagRef, Repository repository)
        {
            m_name = name;
            m_commit = new RevWalk(repository).ParseCommit(tagRef.GetObjectId());
        }

        internal RevCommit Commit
        {
            get { return m_commit; }
        }

        public string Name
        {
            get { return m_name; }
        }

        public long VersionNumber
        {
            get { return long.Parse(m_commit.Name.Substring(0, 15), NumberStyles.AllowHexSpecifier); }
        }

        public string UserName
        {
            get { return m_commit.GetAuthorIdent().GetName(); }
        }

        public string UserLogin
        {
            get { return m_commit.GetAuthorIdent().GetName(); }
        }

        public DateTime Date
        {
            get { return m_commit.GetCommitterIdent().GetWhen(); }
        }

        public string Comment
        {
            get { return m_commit.GetFullMessage(); }
        }

        public string ToString(int alignPosition, string paramName)
        {
            string input = StringHelper.GetMultiTabString(alignPosition);
            StringBuilder message = new StringBuilder();

            message.AppendFormat("{0}>>>>> Label item debug info\n", input);
            message.AppendFormat("\t{0}Parameter name : '{1}'\n", input, paramName);
            message.AppendFormat("\t{0}Name : '{1}'\n", input, Name);
            message.AppendFormat("\t{0}VersionNumber : '{1}'\n", input, VersionNumber);
            message.AppendFormat("\t{0}UserName : '{1}'\n", input, UserName);
            message.AppendFormat("\t{0}UserLogin : '{1}'\n", input, UserLogin);
            message.AppendFormat("\t{0}Comment : '{1}'\n", input, Comment);
            message.AppendFormat("\t{0}Date : '{1}'\n", input, Date);
            message.AppendFormat("{0}<<<<< Label item debug info\n", input);
            return message.ToString();
        }
    }
}
