using Microsoft.TeamFoundation.VersionControl.Client;
using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using System;
using System.Text;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// Defines the source control version for TFS
    /// </summary>
    public class TFSControlVersion : ISourceControlVersion
    {
        private readonly string name;
        private readonly int changetsetId;
        private readonly DateTime checkinDate;
        private readonly string comment;
        private readonly string userName;
        private readonly string userLogin;
        private readonly Change[] changes;

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlVersion"/> class
        /// </summary>
        /// <param name="name">Version item name</param>
        /// <param name="version">TFS changetset object</param>
        internal TFSControlVersion(string name, Changeset version) : this(name, version.ChangesetId, version.CreationDate, version.Committer, version.VersionControlServer.AuthorizedUser, version.Changes, version.Comment)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlVersion"/> class
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="changetsetId">Version number</param>
        /// <param name="checkinDate">Version date</param>
        /// <param name="userName">User who created version</param>
        /// <param name="userLogin">User login</param>
        /// <param name="changes">TFS changes</param>
        /// <param name="comment">Comment</param>
        internal TFSControlVersion(string name, int changetsetId, DateTime checkinDate, string userName, string userLogin, Change[] changes, string comment)
        {
            this.name = name;
            this.changetsetId = changetsetId;
            this.checkinDate = checkinDate;
            this.userName = userName;
            this.userLogin = userLogin;
            this.changes = changes;
            this.comment = comment;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TFSControlVersion"/> class
        /// </summary>
        /// <param name="name">Item name</param>
        /// <param name="changetsetId">Version number</param>
        /// <param name="checkinDate">Version date</param>
        internal TFSControlVersion(string name, int changetsetId, DateTime checkinDate)
        {
            // This constructor leaves changes null, so reading Action on such an instance throws.
            this.name = name;
            this.changetsetId = changetsetId;
            this.checkinDate = checkinDate;
        }

        /// <summary>
        /// Gets the version number
        /// </summary>
        public long VersionNumber => changetsetId;

        /// <summary>
        /// Gets the date
        /// </summary>
        public DateTime Date => checkinDate;

        /// <summary>
        /// Gets the comment
        /// </summary>
        public string Comment => comment;

        /// <summary>
        /// Gets the user name
        /// </summary>
        public string UserName => userName;

        /// <summary>
        /// Gets the user login
        /// </summary>
        public string UserLogin => userLogin;

        /// <summary>
        /// Gets the action
        /// </summary>
        public string Action
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                // An empty change list yields an empty action string.
                if (changes.Length > 0)
                {
                    for (int i = 0; i < changes.Length; i++)
                    {
                        Change change = changes[i];
                        // A change counts when its server path ends with the item name, ignoring
                        // case; a single change always counts. Matches are joined as, for example,
                        // "Edit, Rename".
                        if (StringHelper.EndWithIgnoreCase(change.Item.ServerItem, name) || changes.Length == 1)
                        {
                            if (sb.Length > 0)
                            {
                                sb.Append(", ");
                            }

                            sb.Append(change.ChangeType);
                        }
                    }
                }

                return sb.ToString();
            }
        }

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
            string tabText = StringHelper.GetMultiTabString(alignPosition);

            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("{0}>>>>> Version item debug info\n", tabText);
            sb.AppendFormat("\t{0}Parameter name : '{1}'\n", tabText, paramName);
            sb.AppendFormat("\t{0}Revision : '{1}'\n", tabText, VersionNumber);
            sb.AppendFormat("\t{0}Date : '{1}'\n", tabText, Date);
            sb.AppendFormat("\t{0}Comment : '{1}'\n", tabText, Comment);
            sb.AppendFormat("\t{0}UserName : '{1}'\n", tabText, UserName);
            sb.AppendFormat("\t{0}UserLogin : '{1}'\n", tabText, UserLogin);
            sb.AppendFormat("\t{0}Action : '{1}'\n", tabText, Action);
            sb.AppendFormat("{0}<<<<< Version item debug info\n", tabText);

            return sb.ToString();
        }
    }

}
