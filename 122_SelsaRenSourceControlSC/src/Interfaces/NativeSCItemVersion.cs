using System;
using SelsaRen.SourceControl.SC.Interfaces;

namespace SelsaRen.SourceControl.SC.Interfaces
{
    /// <summary>
    /// Information about the one version of item.
    /// </summary>
    public class NativeSCItemVersion : ISCVersion
    {
        /// <summary>
        /// Item to which version belongs.
        /// </summary>
        private readonly ISCItem m_item;

        /// <summary>
        /// Parent of the item.
        /// </summary>
        private readonly ISCItem m_parent;

        /// <summary>
        /// Action: add, edit...
        /// </summary>
        private readonly string m_action;

        /// <summary>
        /// Comment.
        /// </summary>
        private readonly string m_comment;

        /// <summary>
        /// Date of check-in.
        /// </summary>
        private readonly DateTime m_date;

        /// <summary>
        /// Label.
        /// </summary>
        private readonly string m_label;
        
        /// <summary>
        /// Label comment
        /// </summary>
        private readonly string m_labelcomment;

        /// <summary>
        /// Name of user.
        /// </summary>
        private readonly string m_username;
        
        /// <summary>
        /// Version number of item.
        /// </summary>
        private readonly long m_versionnumber;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="item"></param>
        /// <param name="action"></param>
        /// <param name="comment"></param>
        /// <param name="date"></param>
        /// <param name="label"></param>
        /// <param name="labelcomment"></param>
        /// <param name="username"></param>
        /// <param name="versionnumber"></param>
        public NativeSCItemVersion(ISCItem item, 
            string action, 
            string comment, 
            DateTime date, 
            string label, 
            string labelcomment, 
            string username, 
            long versionnumber)
        {
            m_item = item;
            // Captured once at construction, which runs the item's refetching getters. Later
            // changes to the item's parent are not reflected.
            m_parent = item.Parent;
            m_action = action;
            m_comment = comment;
            m_date = date;
            m_label = label;
            m_labelcomment = labelcomment;
            m_username = username;
            m_versionnumber = versionnumber;
        }

        /// <summary>
        /// Gets root (item) to which version belongs to.
        /// </summary>
        public ISCItem Parent
        {
            get
            {
                if (m_parent == null)
                {
                    // Logged rather than thrown: a null parent is normal for the root folder item.
                    LogHelper.LogInformation("(Native.cs): NATIVESC-version: returning null as item parent");
                }
                return m_parent;
            }
        }

        /// <summary>
        /// Gets action: add, edit.
        /// </summary>
        public string Action
        {
            get { return m_action; }
        }


        /// <summary>
        /// Gets comment f.ex. data page updated .
        /// </summary>
        public string Comment
        {
            get { return m_comment; }
        }

        /// <summary>
        /// Gets date of check-in.
        /// </summary>
        public DateTime Date
        {
            get { return m_date; }
        }
        /// <summary>
        /// Gets label.
        /// </summary>
        public string Label
        {
            get { return m_label; }
        }

        /// <summary>
        /// Gets comment for label
        /// </summary>
        public string LabelComment
        {
            get { return m_labelcomment;  }
        }

        /// <summary>
        /// Gets user name wich performed version.
        /// </summary>
        public string UserName
        {
            get { return m_username; }
        }

        /// <summary>
        /// Gets number of version. It is implementor specific.
        /// </summary>
        public long VersionNumber
        {
            get { return m_versionnumber; }
        }

        /// <summary>
        /// The wrapper these versions were built from, used when resolving the version back to its
        /// item.
        /// </summary>
        public ISCItem Item
        {
            get { return m_item; }
        }
    }
}
