/*
 * Exposes a Mercurial tag, together with the changeset it points to, through the label interface.
 * The name comes from the tag and every other property from the changeset, with VersionNumber
 * derived from the changeset hash. ToString builds an indented multi-line dump of these values for
 * logging.
 */
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using Mercurial;
using System;
using System.Globalization;
using System.Text;

namespace SelsaRen.SourceControl.Mercurial
{
    public class MercurialControlLabel : ISourceControlLabel
    {
        private readonly Tag m_tag;
        private readonly Changeset m_changeset;

        internal MercurialControlLabel(Tag tag, Changeset changeset)
        {
            m_tag = tag;
            m_changeset = changeset;
        }

        public string Name
        {
            get { return m_tag.Name; }
        }

        /// <summary>
        /// Keeps the first 15 hex digits of the hash and parses them as hex, e.g. "1a2b3c4d5e6f7a8"
        /// becomes 0x1a2b3c4d5e6f7a8; 15 digits are at most 60 bits, so the value fits in a long
        /// and is never negative.
        /// </summary>
        public long VersionNumber
        {
            get
            {
                var strBuilder = new StringBuilder(m_changeset.Hash);
                return long.Parse(strBuilder.Remove(15, strBuilder.Length - 15).ToString(), NumberStyles.AllowHexSpecifier);
            }
        }

        public string UserName
        {
            get { return m_changeset.AuthorName; }
        }

        /// <summary>
        /// Returns the author name, the same value as UserName.
        /// </summary>
        public string UserLogin
        {
            get { return m_changeset.AuthorName; }
        }

        public DateTime Date
        {
            get { return m_changeset.Timestamp; }
        }

        public string Comment
        {
            get { return m_changeset.CommitMessage; }
        }

        /// <summary>
        /// alignPosition sets the tab indent of every line, and paramName is echoed so that several
        /// dumps can be told apart in one log.
        /// </summary>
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
