using SelsaRen.Common.SourceControl.Helpers;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SourceControl.Perforce.Enums;
using System;
using System.Text;
using P4 = Perforce.P4;

namespace SelsaRen.SourceControl.Perforce
{
    /// <summary>
    /// Implements the <see cref="ISourceControlVersion"/>
    /// </summary>
    public class PerforceControlVersion : ISourceControlVersion
    {
        /// <summary>
        /// The <see cref="P4.Changelist"/>
        /// </summary>
        private readonly P4.Changelist m_folderHistory;

        /// <summary>
        /// The <see cref="P4.FileHistory"/>
        /// </summary>
        private readonly P4.FileHistory m_fileHistory;

        private readonly ItemType m_type;

        /// <summary>
        /// Initializes a new instance of the <see cref="PerforceControlVersion"/> class
        /// </summary>
        /// <param name="folderHistory">The <see cref="P4.Changelist"/></param>
        internal PerforceControlVersion(P4.Changelist folderHistory)
        {
            m_folderHistory = folderHistory;
            m_type = ItemType.Folder;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PerforceControlVersion"/> class
        /// </summary>
        /// <param name="fileHistory">The <see cref="P4.FileHistory"/></param>
        internal PerforceControlVersion(P4.FileHistory fileHistory)
        {
            m_fileHistory = fileHistory;
            m_type = ItemType.File;
        }

        public long VersionNumber
        {
            get { return m_type == ItemType.File ? m_fileHistory.ChangelistId : m_folderHistory.Id; }
        }

        public DateTime Date
        {
            get { return m_type == ItemType.File ? m_fileHistory.Date : m_folderHistory.ModifiedDate;}
        }

        public string Comment
        {
            get { return m_type == ItemType.File ? m_fileHistory.Description : m_folderHistory.Description;  }
        }

        public string UserName
        {
            get { return m_type == ItemType.File ? m_fileHistory.UserName : m_folderHistory.OwnerName; }
        }

        public string UserLogin
        {
            get { return m_type == ItemType.File ? m_fileHistory.UserName : m_folderHistory.OwnerName; }
        }

        public string Action
        {
            get { return m_type == ItemType.File ? m_fileHistory.Action.ToString() : string.Empty; }
        }

        /// <summary>
        /// Formats the version as multiple lines of the form
        /// Property:             Value
        /// </summary>
        /// <remarks>This is used for debugging purposes</remarks>
        /// <param name="alignPosition">The position to align the labels at</param>
        /// <param name="paramName">The parameter name</param>
        public string ToString(int alignPosition, string paramName)
        {
            string alignTab = StringHelper.GetMultiTabString(alignPosition);
            var itemStringBuilder = new StringBuilder();

            itemStringBuilder.AppendFormat("{0}>>>>> Version item debug info\n", alignTab); // Start
            itemStringBuilder.AppendFormat("\t{0}Parameter name : '{1}'\n", alignTab, paramName);

            itemStringBuilder.AppendFormat("\t{0}Revision : '{1}'\n", alignTab, VersionNumber);
            itemStringBuilder.AppendFormat("\t{0}Date : '{1}'\n", alignTab, Date);
            itemStringBuilder.AppendFormat("\t{0}Comment : '{1}'\n", alignTab, Comment);
            itemStringBuilder.AppendFormat("\t{0}UserName : '{1}'\n", alignTab, UserName);
            itemStringBuilder.AppendFormat("\t{0}UserLogin : '{1}'\n", alignTab, UserLogin);
            itemStringBuilder.AppendFormat("\t{0}Action : '{1}'\n", alignTab, Action);
            itemStringBuilder.AppendFormat("{0}<<<<< Version item debug info\n", alignTab); // End

            return itemStringBuilder.ToString();
        }
    }
}
