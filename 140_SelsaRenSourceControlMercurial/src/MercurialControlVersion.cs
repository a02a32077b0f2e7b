/*
 * Wraps a Mercurial changeset as a source-control version. The hash and the list of affected paths
 * stay internal; the public properties map to the changeset timestamp, commit message and author.
 * VersionNumber is a numeric form of the hash, and ToString gives an indented dump for logging.
 */
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using Mercurial;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace SelsaRen.SourceControl.Mercurial
{
    public class MercurialControlVersion : ISourceControlVersion
    {
        private readonly Changeset m_changeset;

        internal MercurialControlVersion(Changeset changeset)
        {
            m_changeset = changeset;
        }

        #region Properties

        /// <summary>
        /// The full changeset hash; code that needs an exact revision, such as the merge, uses this
        /// rather than VersionNumber.
        /// </summary>
        internal string Hash
        {
            get { return m_changeset.Hash; }
        }

        /// <summary>
        /// Builds a fresh list of the paths in the changeset's path actions on each read.
        /// </summary>
        internal List<string> AffectedFiles
        {
            get { return m_changeset.PathActions.Select(a => a.Path).ToList(); }
        }

        #region ISourceControlVersion
            /// <summary>
            /// Uses the first 15 hex digits of the hash, e.g. "0f1e2d3c4b5a697" parses to
            /// 0x0f1e2d3c4b5a697; two changesets whose hashes share those 15 digits get the same
            /// number.
            /// </summary>
            public long VersionNumber
            {
                get
                {
                    var strBuilder = new StringBuilder(m_changeset.Hash);
                    return long.Parse(strBuilder.Remove(15,strBuilder.Length - 15).ToString(), NumberStyles.AllowHexSpecifier);
                }
            }

            public DateTime Date
            {
                get { return m_changeset.Timestamp; }
            }

            public string Comment
            {
                get { return m_changeset.CommitMessage; }
            }

            public string UserName
            {
                get { return m_changeset.AuthorName; }
            }

            /// <summary>
            /// Same value as UserName, since the changeset only carries an author name.
            /// </summary>
            public string UserLogin
            {
                get { return m_changeset.AuthorName; }
            }

            /// <summary>
            /// Always empty for a changeset version.
            /// </summary>
            public string Action
            {
                get { return string.Empty; }
            }
        #endregion

        #endregion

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
